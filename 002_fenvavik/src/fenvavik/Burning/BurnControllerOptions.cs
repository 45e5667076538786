using System;

namespace fenvavik.Burning
{
    /// <summary>
    /// What the burn options dialog shows.
    /// </summary>
    [Flags]
    public enum BurnControllerOptions
    {
        ShowCheckAfterBurn = 1,
        ShowDeleteAfterBurn = 2,
        CloseControl = 4
    }

    /// <summary>
    /// How the last burn ended.
    /// </summary>
    public enum BurnStates
    {
        BurnOk,
        ErrorBurning,
        CancelledByUser
    }
}
