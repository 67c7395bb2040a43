using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A mail. To, CC and BCC hold addresses separated by ';'. A mail with m_strEMLFilePath is
    /// written from that file; one without it is written from its fields.
    /// </summary>
    public class Mail : GenericMessageItem
    {
        public string m_strFolderPath;
        public string m_strEMLFilePath;
        public MailID m_objMail_ID = new MailID();

        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public DateTime SentOn { get; set; }
        public DateTime ReceivedDateTime { get; set; }
        public bool UnRead { get; set; }

        public Mail() : base(IPMClassType.IPM_MAIL)
        {
        }
    }

    /// <summary>
    /// A calendar entry. CC, BCC and Resources, RequiredAttendees and OptionalAttendees hold
    /// addresses separated by ';'.
    /// </summary>
    public class AppointmentItem : GenericMessageItem
    {
        public string ICSPath { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Resources { get; set; }
        public string RequiredAttendees { get; set; }
        public string OptionalAttendees { get; set; }
        public string Location { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool ReminderSet { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public Recurrence RecurrenceObject { get; set; }

        public AppointmentItem() : base(IPMClassType.IPM_SCHEDULED)
        {
        }
    }

    /// <summary>
    /// A task. DateTime.MinValue in StartDate or DueDate means the date is not set.
    /// </summary>
    public class TaskItem : GenericMessageItem
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }

        public TaskItem() : base(IPMClassType.IPM_TASK)
        {
        }
    }

    public class JournalItem : GenericMessageItem
    {
        public DateTime Start { get; set; }

        public JournalItem() : base(IPMClassType.IPM_JORNAL)
        {
        }
    }

    /// <summary>
    /// A contact group. Its display name is read from m_objCustomPropertiesHash["DisplayName"].
    /// </summary>
    public class DistListItem : GenericMessageItem
    {
        public string DLName { get; set; }

        public DistListItem() : base(IPMClassType.IPM_DISTLIST)
        {
        }
    }

    /// <summary>
    /// A contact. DateTime.MinValue in Birthday or Anniversary means the date is not set.
    /// </summary>
    public class ContactItem : GenericMessageItem
    {
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        public string Department { get; set; }
        public string CompanyName { get; set; }
        public string JobTitle { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressCountry { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string HomeAddressCity { get; set; }
        public string HomeAddressCountry { get; set; }
        public string HomeAddressPostalCode { get; set; }
        public string HomeAddressState { get; set; }
        public string HomeAddressStreet { get; set; }
        public string OtherAddressCity { get; set; }
        public string OtherAddressCountry { get; set; }
        public string OtherAddressPostalCode { get; set; }
        public string OtherAddressState { get; set; }
        public string OtherAddressStreet { get; set; }
        public string Email1Address { get; set; }
        public string Email2Address { get; set; }
        public string Email3Address { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string Spouse { get; set; }
        public string ManagerName { get; set; }
        public string AssistantName { get; set; }
        public DateTime Birthday { get; set; }
        public DateTime Anniversary { get; set; }

        public ContactItem() : base(IPMClassType.IPM_CONTACT)
        {
        }
    }
}
