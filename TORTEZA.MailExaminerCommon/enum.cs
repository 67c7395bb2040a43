/*
 * Defines two enums: one pairs mail services with protocols, the other lists kinds of exportable
 * items.
 */
namespace TORTEZA.MailExaminerCommon
{
    public enum ServerType
    {
        GmailIMAP,
        GmailPOP3,
        YahooIMAP,
        YahooPOP3,
    }
    public enum exportType
    {
        /// <summary>
        /// All comes before Document, so All is not the highest value.
        /// </summary>
        Mail, Contact, Calender, Task, StikyNote, Journal, All, Document
    }
}
