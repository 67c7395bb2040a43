/*
 * Defines string constants, mostly lowercase, that name message properties such as subject,
 * sender, received time, bodies and attachments.
 */
using System.Runtime.CompilerServices;

namespace TORTEZA.MessagingHelper
{
    public class MessageCLASS
    {
        /// <summary>
        /// This value keeps capitals, so an ordinal comparison treats it as different from
        /// "subject".
        /// </summary>
        public const string Subject = "Subject";
        public const string SenderEmailAddress = "senderemailaddress";
        public const string ReceivedDateTime = "receiveddatetime";

        public const string AttachmentsFileName = "attachmentsfilename";

        public const string AttachmentCount = "attachmentcount";
        public const string RTFBody = "rtfbody";

        public const string Body = "body";

        public const string HTMLBody = "htmlbody";
        public const string STR_INLINE_ATTACHMENT = "InlineAttachment";
        public const string DateTimeDigitized = "DateTimeDigitized";
    }

}
