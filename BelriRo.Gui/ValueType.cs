using System.Diagnostics.CodeAnalysis;

namespace BelriRo.Gui
{
    /// <summary>
    /// Inside BelriRo.Gui this name hides System.ValueType. Bool is 0 and so is the default kind.
    /// </summary>
    public enum ValueType
    {
        Bool,
        Int,
        String,
    }
}
