/*
 * Runs the add-in end to end in the host: each test builds a host, loads the add-in's assembly,
 * clicks real menu items or closes show windows, and then checks the stored preferences or the
 * visible QuestionPopupForm instances. The test thread is also the host's UI thread. Modal dialogs
 * are reached through a Windows Forms timer, and popups shown from another thread are reached by
 * pumping messages with DoEvents. Tests share state through RegistryManager's preferences and the
 * count file, which most of them set before the host starts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Extensibility;
using LectCommAddIn;
using Microsoft.Win32;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

// The tests share the add-in's static state, the registry and the count file: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LectCommAddIn.Tests
{
	public class AddInTests
	{
		/// <summary>
		/// Path.GetTempPath ends with a separator, so concatenation puts the file directly in the
		/// temp folder.
		/// </summary>
		static readonly String CountFile = Path.GetTempPath() + ".#lectcomm_stud_qst";

		/// <summary>
		/// Starts the stand-in host with the add-in loaded, as its start does, and shuts it down
		/// by closing its window, which ends any running show.
		/// </summary>
		static void WithHost(ext_ConnectMode mode, Action<PowerPoint.Application> test)
		{
			PowerPoint.Application host = new PowerPoint.Application();
			// Main and Application.Run are skipped, so no messages are processed unless a test
			// pumps them, as ClickAddInItem and PumpUntil do.
			host.LoadAddIns(typeof(Connect).Assembly.Location, mode);
			host.MainWindow.Show();
			try
			{
				test(host);
			}
			finally
			{
				// Closing fires the host's FormClosing, which closes any show, calls
				// OnBeginShutdown and unloads the add-ins, even when the test failed.
				host.MainWindow.Close();
			}
		}

		static ToolStripMenuItem Menu(ToolStripItemCollection items, String text)
		{
			// Single throws on zero or several matches, so a duplicated caption fails the test
			// instead of picking one.
			return items.OfType<ToolStripMenuItem>().Single(item => item.Text == text);
		}

		static ToolStripMenuItem Tools(PowerPoint.Application host)
		{
			return Menu(host.MainWindow.MainMenuStrip.Items, "Tools");
		}

		/// <summary>
		/// Clicks the one item that Tools gained and runs whileOpen on the dialog it opens.
		/// </summary>
		static void ClickAddInItem(PowerPoint.Application host, Action<Form> whileOpen)
		{
			Assert.Single(Tools(host).DropDownItems);
			Exception failure = null;
			bool opened = false;
			// The test needs PerformClick to return only after the dialog closes. This timer ticks
			// on this thread inside the message loop that runs meanwhile, and that is how
			// whileOpen reaches the dialog.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// A PropertiesForm that is created but not yet visible makes the tick wait for the
				// next one, 50 ms later.
				Form dialog = System.Windows.Forms.Application.OpenForms.OfType<PropertiesForm>().FirstOrDefault(form => form.Visible);
				if (dialog == null)
					return;
				// It is stopped before whileOpen so that messages pumped during it cannot run
				// whileOpen a second time.
				timer.Stop();
				opened = true;
				try
				{
					whileOpen(dialog);
				}
				catch (Exception e)
				{
					// The exception is kept and the dialog closed so that PerformClick returns and
					// the failure is rethrown on the test's own stack.
					failure = e;
					dialog.Close();
				}
			};
			timer.Start();
			Tools(host).DropDownItems[0].PerformClick();
			timer.Dispose();
			Assert.True(opened, "no dialog opened");
			if (failure != null)
				throw new Exception("in the dialog", failure);
		}

		static CheckBox Box(Form dialog, String name)
		{
			// A missing name gives null, and the cast lets null through, so the failure surfaces
			// later.
			return (CheckBox)dialog.Controls[name];
		}

		static void ViewShow(PowerPoint.Application host)
		{
			Menu(Menu(host.MainWindow.MainMenuStrip.Items, "Slide Show").DropDownItems, "View Show").PerformClick();
		}

		/// <summary>
		/// Pumps the host thread's messages until done holds or the time is up.
		/// </summary>
		static bool PumpUntil(Func<bool> done, int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			// The popups arrive by Invoke, which runs only while this thread processes messages.
			// For 5000 ms with 20 ms sleeps, that is about 250 checks; the final check counts a
			// result that arrived during the last sleep.
			while (!done() && DateTime.Now < end)
			{
				System.Windows.Forms.Application.DoEvents();
				Thread.Sleep(20);
			}
			return done();
		}

		static QuestionPopupForm[] ShownPopups()
		{
			// Hidden popups stay in OpenForms, so only visible ones count.
			return System.Windows.Forms.Application.OpenForms.OfType<QuestionPopupForm>().Where(form => form.Visible).ToArray();
		}

		[Fact]
		public void ToolsItemOpensPreferencesAndOkSavesThem()
		{
			// This stores the opposite of what the dialog will save, so the asserts pass only if
			// OK wrote the new values.
			RegistryManager.setPreferences(false, true);
			WithHost(ext_ConnectMode.ext_cm_Startup, host => ClickAddInItem(host, dialog =>
			{
				Box(dialog, "showPopupCheckBox").Checked = true;
				Box(dialog, "secondaryScreenCheckbox").Checked = false;
				((Button)dialog.Controls["okButton"]).PerformClick();
			}));
			Assert.True(RegistryManager.isPopupEnabled());
			Assert.False(RegistryManager.useSecondaryScreen());
		}

		[Fact]
		public void UnloadingTakesTheItemOutOfTools()
		{
			// Loaded after the host's startup, OnConnection builds the menu itself.
			WithHost(ext_ConnectMode.ext_cm_AfterStartup, host =>
			{
				ToolStripMenuItem tools = Tools(host);
				Assert.Single(tools.DropDownItems);
				host.UnloadAddIns(ext_DisconnectMode.ext_dm_UserClosed);
				Assert.Empty(tools.DropDownItems);
			});
		}

		[Fact]
		public void DialogStartsCheckedGreysTheSecondaryBoxAndCancelSavesNothing()
		{
			// Deleting the key, without an error if it is absent, makes the dialog open on its
			// defaults.
			Registry.CurrentUser.DeleteSubKeyTree("Software\\Microsoft\\Office\\PowerPoint\\Addins\\LectCommAddIn.Connect", false);
			WithHost(ext_ConnectMode.ext_cm_Startup, host => ClickAddInItem(host, dialog =>
			{
				CheckBox popup = Box(dialog, "showPopupCheckBox");
				CheckBox secondary = Box(dialog, "secondaryScreenCheckbox");
				Assert.True(popup.Checked && secondary.Checked && secondary.Enabled);
				popup.Checked = false;
				Assert.False(secondary.Enabled);
				((Button)dialog.Controls["cancelButton"]).PerformClick();
			}));
			// Cancel wrote nothing, so the default still reads back as enabled.
			Assert.True(RegistryManager.isPopupEnabled());
		}

		[Fact]
		public void SlideShowShowsTheCountWithItsWordingUntilItEnds()
		{
			RegistryManager.setPreferences(true, false);
			WithHost(ext_ConnectMode.ext_cm_Startup, host =>
			{
				// "1" checks the singular wording; "3\n" checks the plural and a trailing newline.
				foreach (String count in new String[] { "1", "3\n" })
				{
					File.WriteAllText(CountFile, count);
					ViewShow(host);
					Assert.True(PumpUntil(() => ShownPopups().Length == 1, 5000), "no popup for " + count);
					QuestionPopupForm popup = ShownPopups()[0];
					Assert.Equal(count == "1" ? "1 student question" : "3 student questions", popup.questionLabel.Text);
					host.SlideShowWindows[1].Close();
					// The popup must be hidden as soon as the show closes, without any pumping.
					Assert.False(popup.Visible);
				}
			});
		}

		[Theory]
		[InlineData(true, "0")]
		[InlineData(true, null)]
		[InlineData(true, "many")]
		[InlineData(false, "3")]
		public void NothingShowsForNoCountOrWithThePopupDisabled(bool popupEnabled, String count)
		{
			RegistryManager.setPreferences(popupEnabled, false);
			File.Delete(CountFile);
			if (count != null)
				File.WriteAllText(CountFile, count);
			WithHost(ext_ConnectMode.ext_cm_Startup, host =>
			{
				ViewShow(host);
				// Since done is always false, this pumps the full 1.5 s, giving a popup time to
				// appear.
				PumpUntil(() => false, 1500);
				Assert.Empty(ShownPopups());
			});
		}

		[Theory]
		[InlineData(true, 2)]
		[InlineData(false, 1)]
		public void SecondaryScreenChoiceGivesAPopupAtTheCornerOfEachScreen(bool useSecondaryScreen, int popups)
		{
			// The README's test command runs Xvfb with two screens.
			Assert.Equal(2, Screen.AllScreens.Length);
			RegistryManager.setPreferences(true, useSecondaryScreen);
			File.WriteAllText(CountFile, "3");
			// Placed with the size it is designed with: Mono's autoscaling widens it once shown.
			Size size = new QuestionPopupForm(null).Size;
			WithHost(ext_ConnectMode.ext_cm_Startup, host =>
			{
				ViewShow(host);
				Assert.True(PumpUntil(() => ShownPopups().Length == popups, 5000));
				// Expected corners sit 30 px inside the working area: with right 1920, bottom 1050
				// and a 300×100 form, (1590, 920). Sorting by X ignores the order of screens and
				// forms.
				Assert.Equal(
					Screen.AllScreens.Take(popups).Select(screen => new Point(screen.WorkingArea.Right - 30 - size.Width, screen.WorkingArea.Bottom - 30 - size.Height)).OrderBy(corner => corner.X),
					ShownPopups().Select(popup => popup.Location).OrderBy(corner => corner.X));
			});
		}
	}
}
