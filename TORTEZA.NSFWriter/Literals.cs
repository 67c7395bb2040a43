/*
 * Holds the item names, item values and database settings that the NSF writer uses, as const
 * strings and ints grouped by the kind of document they belong to. Each string value is the
 * literal name stored in a Notes document, so the value, not the C# name, is what appears in the
 * database. Because they are const, the values are copied into every assembly that reads them at
 * compile time, so changing one means rebuilding those assemblies too. Some names repeat across
 * classes with the same value, such as CopyTo, BlindCopyTo and Importance.
 */
namespace TORTEZA.NSFWriter
{
    /// <summary>
    /// Settings of the databases the writer makes. MailTemplate and JournalTemplate name notes.ini
    /// variables that hold a template's file name; Size is CreateCopy's maximum size, in GB.
    /// </summary>
    public class CommonMessageLiterals
    {
        /// <summary>
        /// The file-backed session looks up a non-system variable with a "$" in front, so this one
        /// is found as $MailTemplate in notes.ini unless it is read as a system variable; a missing
        /// variable gives "".
        /// </summary>
        public const string MailTemplate = "MailTemplate";
        public const string JournalTemplate = "JournalTemplate";
        /// <summary>
        /// The file-backed CreateCopy takes this number but ignores its Maxsize argument, so there
        /// it limits nothing.
        /// </summary>
        public const int Size = 4;
        /// <summary>
        /// These three are plain texts, not item names.
        /// </summary>
        public const string NSFTittle = "Mail";
        public const string NSFNamesTittle = "Contacts";
        public const string NSFJournalTittle = "Journal";
    }

    /// <summary>
    /// Item names that every kind of document uses.
    /// </summary>
    public class CommonItemLiterals
    {
        /// <summary>
        /// Unlike the other constants here, Form and Type are item names whose values come from the
        /// per-kind classes, such as Memo.
        /// </summary>
        public const string Form = "Form";
        public const string Type = "Type";
        public const string Subject = "Subject";
        public const string Body = "Body";
        public const string From = "From";
        public const string Categories = "Categories";
        public const string Attachment = "Attachment";
        public const string CalendarDateTime = "CalendarDateTime";
        /// <summary>
        /// The C# name is upper case but the stored value is StartDateTime; STARTDATE likewise
        /// stores StartDate.
        /// </summary>
        public const string STARTDATETIME = "StartDateTime";
        public const string EndDateTime = "EndDateTime";
        public const string STARTDATE = "StartDate";
        public const string EndDate = "EndDate";
        public const string StartTime = "StartTime";
        public const string EndTime = "EndTime";
    }

    /// <summary>
    /// Item names and values of a Memo. DeliveryPriority takes Importance_L or Importance_H.
    /// </summary>
    public class CommonMailLiterals
    {
        /// <summary>
        /// Memo, like Importance_L and Importance_H below, is an item value rather than an item
        /// name.
        /// </summary>
        public const string Memo = "Memo";
        public const string SendTo = "SendTo";
        public const string CopyTo = "CopyTo";
        public const string BlindCopyTo = "BlindCopyTo";
        public const string DeliveryPriority = "DeliveryPriority";
        public const string Importance_L = "L";
        public const string Importance_H = "H";
        public const string Importance = "Importance";
        /// <summary>
        /// The leading "$" is part of the item name as stored.
        /// </summary>
        public const string KeepPrivate = "$KeepPrivate";
        public const string OrgConfidential = "OrgConfidential";
        public const string PostedDate = "PostedDate";
        public const string DeliveredDate = "DeliveredDate";
        /// <summary>
        /// Stored under the item name ComposedDate, not DocCreatedDate.
        /// </summary>
        public const string DocCreatedDate = "ComposedDate";
        public const string DisplayDate = "DisplayDate";
    }

    /// <summary>
    /// Item names of an Appointment. RepeatHow takes RepeatHow_F (for a number of repeats) or
    /// RepeatHow_U (until the end date).
    /// </summary>
    public class CommonCalLiterals
    {
        public const string Chair = "Chair";
        public const string AltChair = "AltChair";
        public const string CopyTo = "CopyTo";
        public const string BlindCopyTo = "BlindCopyTo";
        public const string RequiredAttendees = "RequiredAttendees";
        public const string AltRequiredNames = "AltRequiredNames";
        public const string INetRequiredNames = "INetRequiredNames";
        /// <summary>
        /// The Alt, INet and tmp names in this class are separate items, one set each for the
        /// required, optional and FYI attendee lists.
        /// </summary>
        public const string tmpRequiredAttendees = "tmpRequiredAttendees";
        public const string AltOptionalNames = "AltOptionalNames";
        public const string INetOptionalNames = "INetOptionalNames";
        public const string tmpOptionalAttendees = "tmpOptionalAttendees";
        public const string FYIAttendees = "FYIAttendees";
        public const string AltFYINames = "AltFYINames";
        public const string INetFYINames = "INetFYINames";
        public const string tmpFYIAttendees = "tmpFYIAttendees";
        public const string AppointmentType = "AppointmentType";
        public const string Location = "Location";
        /// <summary>
        /// The three alarm names also start with "$" as stored.
        /// </summary>
        public const string Alarm = "$Alarm";
        public const string AlarmOffset = "$AlarmOffset";
        public const string AlarmUnit = "$AlarmUnit";
        public const string Repeats = "Repeats";
        public const string OrgRepeats = "OrgRepeats";
        public const string RepeatUnit = "RepeatUnit";
        public const string RepeatFor = "RepeatFor";
        public const string RepeatForUnit = "RepeatForUnit";
        public const string RepeatInterval = "RepeatInterval";
        public const string RepeatAdjust = "RepeatAdjust";
        public const string RepeatHow = "RepeatHow";
        public const string RepeatHow_F = "F";
        public const string RepeatHow_U = "U";
        public const string RepeatWeekends = "RepeatWeekends";
        public const string RepeatStartDate = "RepeatStartDate";
        public const string RepeatEndDates = "RepeatEndDates";
        public const string RepeatUntil = "RepeatUntil";
    }

    /// <summary>
    /// Item names of a Person and a Group in the personal address book.
    /// </summary>
    public class CommonContactsLiterals
    {
        public const string FirstName = "FirstName";
        public const string MiddleInitial = "MiddleInitial";
        public const string LastName = "LastName";
        public const string AltFullName = "AltFullName";
        public const string Comment = "Comment";
        public const string Department = "Department";
        public const string CompanyName = "CompanyName";
        public const string JobTitle = "JobTitle";
        public const string PhoneNumber = "PhoneNumber";
        public const string PhoneNumber_6 = "PhoneNumber_6";
        public const string OfficePhoneNumber = "OfficePhoneNumber";
        /// <summary>
        /// Values can differ in case from the C# names: OfficeFAXPhoneNumber here, and OfficeZIP
        /// and HomeFAXPhoneNumber below.
        /// </summary>
        public const string OfficeFaxPhoneNumber = "OfficeFAXPhoneNumber";
        public const string OfficeStreetAddress = "OfficeStreetAddress";
        public const string OfficeCity = "OfficeCity";
        public const string OfficeState = "OfficeState";
        public const string OfficeZip = "OfficeZIP";
        public const string OfficeCountry = "OfficeCountry";
        /// <summary>
        /// The stored value has an underscore: HomePhoneNumber_2.
        /// </summary>
        public const string HomePhoneNumber2 = "HomePhoneNumber_2";
        public const string HomeFaxPhoneNumber = "HomeFAXPhoneNumber";
        public const string StreetAddress = "StreetAddress";
        public const string City = "City";
        public const string State = "State";
        public const string Zip = "Zip";
        public const string Country = "Country";
        public const string OtherStreetAddress = "OtherStreetAddress";
        public const string OtherCity = "OtherCity";
        public const string OtherState = "OtherState";
        public const string OtherZip = "OtherZip";
        public const string OtherCountry = "OtherCountry";
        public const string MailAddress = "MailAddress";
        public const string dspEmail1 = "dspEmail1";
        public const string dspEmail2 = "dspEmail2";
        public const string MiscPhone1 = "MiscPhone1";
        public const string MiscPhone2 = "MiscPhone2";
        public const string CellPhoneNumber = "CellPhoneNumber";
        public const string Spouse = "Spouse";
        /// <summary>
        /// From here, four C# names differ from their values: Manager, Assistant, Birthday and
        /// Anniversary.
        /// </summary>
        public const string ManagerName = "Manager";
        public const string AssistantName = "Assistant";
        public const string BirthdayDate = "Birthday";
        public const string AniversryDate = "Anniversary";
        public const string Group = "Group";
        public const string ListName = "ListName";
        /// <summary>
        /// Its value matches the key under which DistListItem's display name is read from
        /// m_objCustomPropertiesHash.
        /// </summary>
        public const string DisplayName = "DisplayName";
    }

    /// <summary>
    /// Task item names; Importance has the same value as CommonMailLiterals.Importance.
    /// </summary>
    public class CommonTaskLiterals
    {
        public const string DueDate = "DueDate";
        public const string Importance = "Importance";
    }

    /// <summary>
    /// Journal item names; two values differ from their C# names: JournalEntry stores Document and
    /// DairyDate stores DiaryDate.
    /// </summary>
    public class CommonJournalLiterals
    {
        public const string JournalEntry = "Document";
        public const string DairyDate = "DiaryDate";
        public const string TimeCreated = "TimeCreated";
    }
}
