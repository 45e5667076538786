/*
 * Spanish composite format strings that the editing commands pass to String.Format in their
 * ToString overrides, one per command kind; being static and writable, a new text takes effect on
 * the next ToString call.
 */
namespace fenvavik.utils.Image
{
    public class CommandLocales
    {
        public static string LocaleRotation = "Rotación {0} grados";
        /// <summary>
        /// Ten placeholders, {0} to {9}, filled by ChangeColorIntensityCommand.ToString in
        /// highlights, midtones, shadows order.
        /// </summary>
        public static string LocaleColorIntensityCommand = "Balance Color Highlights[R={0},G={1},B={2}] MidTones[R={3},G={4},B={5}] Shadows[R={6},G={7},B={8}], Preserve Luminance {9}";
        public static string LocaleChangeBrightness = "Brillo {0}";
        public static string LocaleChangeContrast="Contraste {0}";
        public static string LocaleChangeSaturation="Saturación {0}";
        public static string LocaleChangeIntensity = "Intensidad {0}";
        public CommandLocales()
        {
        }
    }
}
