/*
 * Colors used as grid keys; ShadeGrid leaves None out.
 */
namespace Sellerix.Tests {
    public enum Shade {
        None,
        Red,
        Green,
        Blue
    }
}
