/// <summary>
/// Holds the apply-mark event key in one static, writable string field.
/// </summary>
public class FamilyEvent
{
    public static string ApplyMark = "FamilyEvent.ApplyMark";
}
