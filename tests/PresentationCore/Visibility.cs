/*
 * Supplies System.Windows.Visibility, an enum of three states, under its framework namespace.
 */
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}
