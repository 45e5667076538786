// Placeholder so the stand-in library builds while it is empty; removed when the first stand-in lands.
namespace stubs { internal class Placeholder { } }
