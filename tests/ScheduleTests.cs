/*
 * Drives the schedules page and the schedule classes through the App helpers. The first test
 * answers each dialog before the toolbar click that opens it, so one schedule of each kind is
 * created, then sorted, edited and deleted, with checks against the list, the saved BackupXML.xml
 * and the solution. The second test empties the collection to check the timer wait and puts it
 * back in finally. The rest check next-run arithmetic on new schedule objects without the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using brataVo.lorreTro;
using brataVo.lorreTro.lanraNor;
using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.ulSchedule;
using brataVo.talmeRen.lanraNor;
using Xunit;

public class ScheduleTests
{
	/// <summary>
	/// Selects only the item that is this schedule, compared by reference because the list's items
	/// are the Schedule objects; clearing the others makes the later double-click and delete act on
	/// exactly one.
	/// </summary>
	private static void Select(ListView list, Schedule schedule)
	{
		foreach (ListViewItem item in list.Items) item.Selected = item == schedule;
	}

	[Fact]
	public void EachKindIsCreatedFromTheToolbarThenEditedSortedDeletedAndKept()
	{
		BackupSolution solution = App.Solution;
		App.Run(delegate
		{
			frmSchedules page = frmSchedules.Singleton;
			App.Open(page);
			ListView list = (ListView)App.Field(page, "lvSchedules");
			string[] buttons = { "btnScheduleDaily", "btnScheduleWeekly", "btnScheduleWeekMulti", "btnScheduleMonthPlus", "btnScheduleMonthMinus", "btnScheduleOnce" };
			string[] dialogs = { "frmDaySchedule", "frmWeekSchedule", "frmWeekScheduleMulti", "frmMonthPlusSchedule", "frmMonthMinusSchedule", "frmOnceSchedule" };
			for (int i = 0; i < buttons.Length; i++)
			{
				// Names run from Kind F for the first button down to Kind A for the last, the
				// reverse of creation order, so the name sort below visibly reorders them.
				string name = "Kind " + (char)('F' - i);
				App.Answer(dialogs[i], delegate (Form dialog)
				{
					App.SetProperty(dialog, "ScheduleName", name);
					if (dialog is brataVo.talmeRen.syraDex.priteRia.frmWeekScheduleMulti) App.SetProperty(dialog, "Monday", true);
					// The one-time schedule is set a minute ahead, and the NextSchedule check
					// below expects it to be picked.
					if (dialog is brataVo.talmeRen.syraDex.priteRia.frmOnceSchedule) App.SetProperty(dialog, "DateAndTime", DateTime.Now.AddMinutes(1));
					dialog.DialogResult = DialogResult.OK;
				});
				App.Click(page, "tobSchedule_ButtonClick", buttons[i]);
			}
			// The prefix filter ignores schedules the solution already has; no sort has run yet,
			// so this is creation order.
			Schedule[] created = list.Items.Cast<Schedule>().Where(s => s.ScheduleName.StartsWith("Kind ")).ToArray();
			Assert.Equal(new[] { "D", "W", "WM", "MP", "MM", "O" }, created.Select(s => s.Type));
			BackupXML saved = new BackupXML();
			saved.ReadXml(Path.Combine(App.Folder, "BackupXML.xml"));
			Assert.Equal(6, saved.SCHEDULE.Rows.Cast<BackupXML.SCHEDULERow>().Count(r => r.SC_Name.StartsWith("Kind ")));
			Assert.Same(created[5], solution.NextSchedule);

			App.Call(page, "lvSchedules_ColumnClick", list, new ColumnClickEventArgs(0));
			// Sorting on column 0 puts Kind A, the one-time schedule created last, first among the
			// test's schedules.
			Assert.Equal("Kind A", list.Items.Cast<Schedule>().First(s => s.ScheduleName.StartsWith("Kind ")).ScheduleName);

			Select(list, created[0]);
			// created[0] is the daily schedule, so the double-click opens the daily dialog; the
			// new name keeps the Kind prefix so the deletion checks still cover it.
			App.Answer("frmDaySchedule", delegate (Form dialog) { App.SetProperty(dialog, "ScheduleName", "Kind renamed"); dialog.DialogResult = DialogResult.OK; });
			App.Call(page, "lvSchedules_DoubleClick", list, EventArgs.Empty);
			Assert.Equal("Kind renamed", created[0].ScheduleName);

			foreach (Schedule schedule in created)
			{
				Select(list, schedule);
				// Each delete asks for confirmation, and the OK is queued before the click that
				// shows it.
				App.AnswerMessage(DialogResult.OK);
				App.Click(page, "tobSchedule_ButtonClick", "btnScheduleDelete");
			}
			saved = new BackupXML();
			saved.ReadXml(Path.Combine(App.Folder, "BackupXML.xml"));
			Assert.DoesNotContain(saved.SCHEDULE.Rows.Cast<BackupXML.SCHEDULERow>(), r => r.SC_Name.StartsWith("Kind "));
			Assert.All(created, schedule => Assert.Null(solution.Schedules[schedule.ID]));
		});
	}

	[Fact]
	public void TheTimerWaitIsCappedForAFarRunAndStopsWithoutOne()
	{
		BackupSolution solution = App.Solution;
		App.Run(delegate
		{
			ScheduleCollection schedules = solution.Schedules;
			List<Schedule> all = new List<Schedule>();
			// The dictionary is copied to a list first so that removing entries does not change it
			// while it is enumerated.
			IDictionaryEnumerator each = schedules.GetEnumerator();
			while (each.MoveNext()) all.Add((Schedule)each.Value);
			all.ForEach(schedules.Remove);
			MonthPlusSchedule fifth = new MonthPlusSchedule(909, new TimeSpan(4, 8, 0, 0), "fifth", solution);
			try
			{
				// With no schedules the wait is -1.
				Assert.Equal(-1, schedules.GetNextTimeInMilli(DateTime.Now));
				schedules.Add(fifth);
				// From 9:00 on the sixth, the next run is on the fifth of the next month, 29 days
				// 23 hours away. That is about 2.59 billion ms, more than int.MaxValue (about 24.8
				// days), so the wait is capped at int.MaxValue.
				Assert.Equal(int.MaxValue, schedules.GetNextTimeInMilli(new DateTime(2024, 5, 6, 9, 0, 0)));
			}
			finally
			{
				// Runs even when an assertion fails, then recomputes the next time over the
				// restored schedules.
				schedules.Remove(fifth);
				all.ForEach(schedules.Add);
				schedules.GetNextTime(DateTime.Now);
			}
		});
	}

	/// <summary>
	/// 8:00 with a zero days part; for weekly and monthly kinds the days part is the day offset.
	/// </summary>
	private static readonly TimeSpan Eight = new TimeSpan(8, 0, 0);

	[Fact]
	public void OnceAndDailyRunAtTheirTime()
	{
		BackupSolution solution = App.Solution;
		DateTime at = new DateTime(2024, 3, 9, 10, 0, 0);
		// A one-time schedule returns its own time when asked from before it, and
		// DateTime.MaxValue once that time has passed.
		Assert.Equal(at, new OnceSchedule(901, at, "once", solution).GetNextTime(at.AddHours(-1)));
		Assert.Equal(DateTime.MaxValue, new OnceSchedule(902, at, "once", solution).GetNextTime(at.AddHours(1)));
		DaySchedule daily = new DaySchedule(903, Eight, "daily", solution);
		Assert.Equal(new DateTime(2024, 3, 9, 8, 0, 0), daily.GetNextTime(new DateTime(2024, 3, 9, 7, 0, 0)));
		// At 9:00, 8:00 has passed, so the daily run moves to the next day.
		Assert.Equal(new DateTime(2024, 3, 10, 8, 0, 0), daily.GetNextTime(new DateTime(2024, 3, 9, 9, 0, 0)));
	}

	[Fact]
	public void WeeklyRunsOnItsDaysWrappingPastSunday()
	{
		BackupSolution solution = App.Solution;
		// Offset zero runs on Sunday: from Saturday 9:00 it is the next day, and from Sunday 9:00,
		// after 8:00, it is a week later.
		WeekSchedule sunday = new WeekSchedule(904, Eight, "sunday", solution);
		Assert.Equal(new DateTime(2024, 3, 10, 8, 0, 0), sunday.GetNextTime(new DateTime(2024, 3, 9, 9, 0, 0)));
		Assert.Equal(new DateTime(2024, 3, 17, 8, 0, 0), sunday.GetNextTime(new DateTime(2024, 3, 10, 9, 0, 0)));
		// The mask has positions 1 and 5 set, and the expected runs fall on Monday and Friday.
		// From Friday 9:00 the search wraps past the weekend to Monday; from Tuesday 9:00 it
		// reaches Friday.
		WeekScheduleMulti mondayFriday = new WeekScheduleMulti(905, "0100010", Eight, "multi", solution);
		Assert.Equal(new DateTime(2024, 3, 11, 8, 0, 0), mondayFriday.GetNextTime(new DateTime(2024, 3, 8, 9, 0, 0)));
		Assert.Equal(new DateTime(2024, 3, 8, 8, 0, 0), mondayFriday.GetNextTime(new DateTime(2024, 3, 5, 9, 0, 0)));
	}

	[Fact]
	public void MonthlyCountsFromTheMonthsStartOrItsLastDay()
	{
		BackupSolution solution = App.Solution;
		// An offset of 4 days counts from the first, so the run is on the fifth; from the
		// seventeenth it moves to the next month.
		MonthPlusSchedule fifth = new MonthPlusSchedule(906, new TimeSpan(4, 8, 0, 0), "fifth", solution);
		Assert.Equal(new DateTime(2024, 5, 5, 8, 0, 0), fifth.GetNextTime(new DateTime(2024, 5, 3, 9, 0, 0)));
		Assert.Equal(new DateTime(2024, 6, 5, 8, 0, 0), fifth.GetNextTime(new DateTime(2024, 5, 17, 9, 0, 0)));
		// An offset of 0 counts back from the last day, so the run is on the last day whatever the
		// month's length. From 9:00 on the last day of a 30-day month, it moves to the end of the
		// next, 31-day month.
		MonthMinusSchedule last = new MonthMinusSchedule(907, Eight, "last", solution);
		Assert.Equal(new DateTime(2024, 3, 31, 8, 0, 0), last.GetNextTime(new DateTime(2024, 3, 15, 9, 0, 0)));
		Assert.Equal(new DateTime(2024, 5, 31, 8, 0, 0), last.GetNextTime(new DateTime(2024, 4, 30, 9, 0, 0)));
		// An offset of 1 is the day before the last; in a 29-day month that is the 28th.
		MonthMinusSchedule secondLast = new MonthMinusSchedule(908, new TimeSpan(1, 8, 0, 0), "second last", solution);
		Assert.Equal(new DateTime(2024, 2, 28, 8, 0, 0), secondLast.GetNextTime(new DateTime(2024, 2, 1, 9, 0, 0)));
	}
}
