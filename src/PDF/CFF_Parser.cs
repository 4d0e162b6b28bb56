namespace Evneno.PDF
{
    /// <summary>
    /// The CFF dictionary parser a CFF_Field_Reader reads from.
    /// </summary>
    internal class CFF_Parser
    {
    }
}
