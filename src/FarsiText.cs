using ArabicSupport;
using UnityEngine.UI;

/// <summary>
/// Text that shapes Persian letters for the left-to-right renderer as it is set.
/// </summary>
public class FarsiText : Text
{
    public override string text
    {
        get { return m_Text; }
        set { m_Text = ArabicFixer.Fix(value); }
    }
}
