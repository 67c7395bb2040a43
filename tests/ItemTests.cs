/*
 * Writes calendar entries, a task, contacts, a group and journal entries through WriterRun, then
 * reads the saved documents back as text to check the Notes item names and values each item type
 * maps to. Calendar entries and tasks are looked up in Mail.nsf, contacts and groups in
 * Mail_Names.nsf, and journal entries in Mail_Journal.nsf. The Written and Failed lists, filled by
 * the writer's events, give the ItemType and the error reported for each item.
 */
using System;
using System.IO;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace NSFWriterTests
{
    public class ItemTests
    {
        /// <summary>
        /// Each expected line must be indented by two spaces and end with a newline, so a value
        /// that is only the start of a longer value does not count as a match.
        /// </summary>
        private static void AssertLines(string p_strDocument, params string[] p_strLines)
        {
            foreach (string line in p_strLines)
            {
                Assert.Contains("  " + line + Environment.NewLine, p_strDocument);
            }
        }

        /// <summary>
        /// Gives every recurring entry the same hour on 15 December 2026 and a recurrence range up
        /// to 15 March 2027, so only the pattern differs between entries, and RepeatStartDate and
        /// RepeatUntil can be checked at midnight of those days.
        /// </summary>
        private static AppointmentItem NewAppointment(string p_strSubject, Recurrence p_objRecurrence)
        {
            p_objRecurrence.RecurrenceStartDate = new DateTime(2026, 12, 15);
            p_objRecurrence.RecurrenceEndDate = new DateTime(2027, 3, 15);
            return new AppointmentItem { Subject = p_strSubject, Start = new DateTime(2026, 12, 15, 10, 0, 0), End = new DateTime(2026, 12, 15, 11, 0, 0), RecurrenceObject = p_objRecurrence };
        }

        [Fact]
        public void CalendarEntryCarriesAttendeesTimesAlarmAndEachRecurrence()
        {
            using (WriterRun run = new WriterRun())
            {
                // Every second day, five occurrences, with MOV_FORWARD; this entry alone also
                // carries attendees, a resource and a reminder.
                AppointmentItem daily = NewAppointment("Daily", new Recurrence { RecurrencePattern = RecType.REC_DAILY, MoveRecurrence = MoveRecurrence.MOV_FORWARD, DailyRecurrence = new DailyRecurrence { Occurrence = 5, Interval = 2 } });
                daily.RequiredAttendees = "bob@example.com;carol@example.com";
                daily.OptionalAttendees = "dave@example.com";
                daily.Resources = "Room 1";
                daily.Location = "Room 1";
                daily.ReminderSet = true;
                daily.ReminderMinutesBeforeStart = 15;
                AppointmentItem weekly = NewAppointment("Weekly", new Recurrence { RecurrencePattern = RecType.REC_WEEKLY, WeeklyRecurrence = new WeeklyRecurrence { Occurrence = 4, Interval = 1, NoEndDate = true, WeekDays = new[] { "1", "3" } } });
                AppointmentItem monthly = NewAppointment("Monthly", new Recurrence { RecurrencePattern = RecType.REC_MONTHLY, MonthlyRecurrence = new MonthlyRecurrence { Occurrence = 3, Interval = 1, RepeatforUnit = "M", RecSubType = RecSubType.RecMonth, DayOfMonth = 15 } });
                AppointmentItem monthlyNth = NewAppointment("Nth weekday", new Recurrence { RecurrencePattern = RecType.REC_MONTHLY, MonthlyRecurrence = new MonthlyRecurrence { Occurrence = 3, Interval = 1, RecSubType = RecSubType.RecMonthNth, Week_Day = "3.2" } });
                AppointmentItem yearly = NewAppointment("Yearly", new Recurrence { RecurrencePattern = RecType.REC_YEARLY, MoveRecurrence = MoveRecurrence.MOV_BACKWARD, YearlyRecurrence = new YearlyRecurrence { Occurrence = 2, Interval = 1 } });
                AppointmentItem once = new AppointmentItem { Subject = "Once", Start = new DateTime(2026, 12, 16, 10, 0, 0), End = new DateTime(2026, 12, 16, 11, 0, 0) };
                foreach (AppointmentItem entry in new[] { daily, weekly, monthly, monthlyNth, yearly, once })
                {
                    Assert.True(run.Add("Calendar", entry));
                }

                // Semicolon-separated addresses come back joined by "; " in both the attendee
                // items and the INet name items, Resources appear as FYIAttendees, the reminder
                // gives $Alarm 1 with offset 15 in unit M, and MOV_FORWARD gives RepeatWeekends F.
                AssertLines(run.Document("Subject = Daily"), "Form = Appointment", "RequiredAttendees = bob@example.com; carol@example.com",
                    "INetRequiredNames = bob@example.com; carol@example.com", "INetOptionalNames = dave@example.com", "FYIAttendees = Room 1",
                    "Location = Room 1", "StartDateTime = 2026-12-15 10:00:00", "EndDateTime = 2026-12-15 11:00:00", "$Alarm = 1",
                    "$AlarmOffset = 15", "$AlarmUnit = M", "Repeats = 1", "RepeatUnit = D", "RepeatFor = 5", "RepeatInterval = 2",
                    "RepeatForUnit = D", "RepeatHow = F", "RepeatWeekends = F", "RepeatStartDate = 2026-12-15 00:00:00", "RepeatUntil = 2027-03-15 00:00:00");
                // NoEndDate is expected to give RepeatHow U where the other patterns give F, and
                // the listed week days become RepeatAdjust.
                AssertLines(run.Document("Subject = Weekly"), "RepeatUnit = W", "RepeatAdjust = 1; 3", "RepeatForUnit = W", "RepeatHow = U");
                AssertLines(run.Document("Subject = Monthly"), "RepeatUnit = MD", "RepeatAdjust = 15", "RepeatForUnit = M", "RepeatHow = F");
                // The nth-weekday variant passes Week_Day through unchanged as RepeatAdjust and
                // uses unit MP instead of MD.
                AssertLines(run.Document("Subject = Nth weekday"), "RepeatUnit = MP", "RepeatAdjust = 3.2");
                // MOV_BACKWARD gives RepeatWeekends D.
                AssertLines(run.Document("Subject = Yearly"), "RepeatUnit = YD", "RepeatForUnit = Y", "RepeatWeekends = D");
                // Without a MoveRecurrence no RepeatWeekends item is written, without ReminderSet
                // no alarm items are written, and an entry with no RecurrenceObject gets no Repeat
                // item at all.
                Assert.DoesNotContain("RepeatWeekends", run.Document("Subject = Weekly"));
                Assert.DoesNotContain("$Alarm", run.Document("Subject = Weekly"));
                Assert.DoesNotContain("Repeat", run.Document("Subject = Once"));
                // Calendar entries are reported with ItemType CALENDER.
                Assert.All(run.Written, info => Assert.Equal(ItemType.CALENDER, info.Type));
                Assert.Equal(6, run.Written.Count);
            }
        }

        [Fact]
        public void TaskCarriesItsDatesAndImportance()
        {
            using (WriterRun run = new WriterRun())
            {
                TaskItem task = new TaskItem { Subject = "Report", Body = "Write it", Importance = 2, StartDate = new DateTime(2026, 12, 14), DueDate = new DateTime(2026, 12, 18) };
                Assert.True(run.Add("Tasks", task));
                string doc = run.Document("Subject = Report");
                // The task's Importance of 2 is expected as Importance 1, and its Body goes into a
                // rich-text item.
                AssertLines(doc, "Form = Task", "Body (rich text) = Write it", "StartDate = 2026-12-14 00:00:00", "DueDate = 2026-12-18 00:00:00", "Importance = 1");
                Assert.Contains(" in folder Tasks", doc);
                Assert.Equal(ItemType.TASK, Assert.Single(run.Written).Type);
            }
        }

        [Fact]
        public void ContactAndGroupGoIntoTheNamesFile()
        {
            using (WriterRun run = new WriterRun())
            {
                ContactItem contact = new ContactItem { FirstName = "Carol", LastName = "Jones", CompanyName = "Example", BusinessTelephoneNumber = "555 0100", Email1Address = "carol@example.com", Birthday = new DateTime(1990, 5, 1) };
                DistListItem group = new DistListItem { DLName = "Team" };
                // The group's display name comes only from m_objCustomPropertiesHash; the unnamed
                // group leaves it out and is expected to fail.
                group.m_objCustomPropertiesHash["DisplayName"] = "The team";
                DistListItem unnamed = new DistListItem { DLName = "Unnamed" };
                // The && stops at the first false, so the group is added only if the contact
                // succeeded.
                Assert.True(run.Add("Contacts", contact) && run.Add("Contacts", group));
                Assert.False(run.Add("Contacts", unnamed));

                // The names file is expected to be a copy of pernames.ntf titled Contacts, kept
                // beside Mail.nsf as Mail_Names.nsf.
                Assert.StartsWith("database copied from pernames.ntf" + Environment.NewLine + "title Contacts", run.Text("Mail_Names.nsf"));
                string doc = run.Document("FirstName = Carol", "Mail_Names.nsf");
                // The business phone and first e-mail address map to OfficePhoneNumber and
                // dspEmail1; Anniversary, left unset, is expected to be absent.
                AssertLines(doc, "Form = Person", "LastName = Jones", "CompanyName = Example", "OfficePhoneNumber = 555 0100", "dspEmail1 = carol@example.com", "Birthday = 1990-05-01 00:00:00");
                Assert.DoesNotContain("Anniversary", doc);
                AssertLines(run.Document("ListName = Team", "Mail_Names.nsf"), "Form = Group", "Type = Group", "DisplayName = The team");
                Assert.DoesNotContain("Unnamed", run.Text("Mail_Names.nsf"));
                // Contacts stay out of Mail.nsf entirely.
                Assert.DoesNotContain("Carol", run.Text());
                Assert.Equal(2, run.Written.Count);
                Assert.Equal(ItemType.CONTACT, run.Written[0].Type);
                Assert.Equal(ItemType.CONTACT_GROUP, run.Written[1].Type);
                // The failed group is reported with a generic message; its cause, a
                // NullReferenceException, appears only in LN8_5Writer.log in the application base
                // directory.
                Assert.Equal("Failed to export", Assert.Single(run.Failed).ErrorMsg);
                string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LN8_5Writer.log"));
                Assert.Contains("ERROR LN8_5Writer.assigningPropertiesToContactGroupDoc: NullReferenceException", log);
            }
        }

        [Fact]
        public void JournalEntriesGoIntoTheJournalFileAlsoWhenItExists()
        {
            using (WriterRun run = new WriterRun())
            {
                JournalItem entry = new JournalItem { Subject = "Met Carol", Body = "About the figures", Start = new DateTime(2026, 12, 14, 9, 0, 0) };
                Assert.True(run.Add("Diary", entry));
                // A second writer on the same base makes Mail(1).nsf; its journal goes into the
                // _Journal file that is there already.
                TORTEZA.NSFWriter.NSFWriter second = WriterRun.Start(Path.Combine(run.Folder, "Mail.nsf"));
                Assert.True(WriterRun.AddTo(second, "Diary", new JournalItem { Subject = "Second entry" }));
                second.Release();

                // The journal file is expected to be a copy of notebook8.ntf titled Journal, whose
                // entries have Form Document and a plain Body item rather than rich text.
                Assert.StartsWith("database copied from notebook8.ntf" + Environment.NewLine + "title Journal", run.Text("Mail_Journal.nsf"));
                AssertLines(run.Document("Subject = Met Carol", "Mail_Journal.nsf"), "Form = Document", "Body = About the figures");
                Assert.Contains(" in folder Diary", run.Document("Subject = Met Carol", "Mail_Journal.nsf"));
                Assert.Contains("  Subject = Second entry", run.Text("Mail_Journal.nsf"));
                // The second writer's journal entry is not written into its own mail file.
                Assert.DoesNotContain("entry", run.Text("Mail(1).nsf"));
                // Only the first writer's events feed run.Written, so the second writer's success
                // is not counted here.
                Assert.Equal(ItemType.JOURNAL, Assert.Single(run.Written).Type);
            }
        }
    }
}
