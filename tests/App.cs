using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using FontBuilder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FontBuilder.Tests
{
	/// <summary>
	/// Starts the program's main window as Program does, on a fonts folder made for the tests,
	/// and reaches its controls and handlers.
	/// </summary>
	static class App
	{
		public const string DejaVu = "/usr/share/fonts/truetype/dejavu/";
		public static readonly string Sans = DejaVu + "DejaVuSans.ttf";

		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "fb-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>A fonts folder holding DejaVu Sans Book and Bold and a file that is no font.</summary>
		public static string FontsFolder()
		{
			string dir = NewFolder();
			File.Copy(Sans, Path.Combine(dir, "DejaVuSans.ttf"));
			File.Copy(DejaVu + "DejaVuSans-Bold.ttf", Path.Combine(dir, "DejaVuSans-Bold.ttf"));
			File.WriteAllText(Path.Combine(dir, "broken.ttf"), "not a font");
			return dir;
		}

		public static FormMain Start(string fontsDir = null)
		{
			Environment.SetEnvironmentVariable("FONTS_DIR", fontsDir ?? FontsFolder());
			FormMain form = new FormMain();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>The alpha of every pixel, row by row.</summary>
		public static int[] Alphas(Image image)
		{
			Bitmap bmp = (Bitmap)image;
			int[] alphas = new int[bmp.Width * bmp.Height];
			for (int y = 0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
					alphas[y * bmp.Width + x] = bmp.GetPixel(x, y).A;
			return alphas;
		}

		public static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		public static object Call(object owner, string method, params object[] args)
		{
			MethodInfo m = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.First(x => x.Name == method && x.GetParameters().Length == args.Length);
			return m.Invoke(owner, args);
		}

		public static void Click(object owner, string handler)
		{
			Call(owner, handler, null, EventArgs.Empty);
		}

		/// <summary>
		/// Calls open, which shows a modal window, and runs act on that window from a timer
		/// started on this thread, which ticks inside the modal loop. What act throws is thrown
		/// here once the window has closed.
		/// </summary>
		public static void Modal(Action open, Action<Form> act)
		{
			Exception error = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (dialog == null)
					return;
				timer.Stop();
				try { act(dialog); }
				catch (Exception ex) { error = ex; dialog.DialogResult = DialogResult.Cancel; }
			};
			timer.Start();
			try { open(); }
			finally { timer.Dispose(); }
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>Answers a file dialog as a user would: file type, file name, then its button.</summary>
		public static void AnswerFileDialog(Form dialog, string path, int filterIndex = 1)
		{
			ComboBox[] boxes = dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToArray();
			boxes[0].SelectedIndex = filterIndex - 1;
			boxes[1].Text = path;
			dialog.AcceptButton.PerformClick();
		}

		/// <summary>Answers a folder, colour or other common dialog with OK and the given choice.</summary>
		public static void AnswerCommonDialog(Form dialog, Action<CommonDialog> choose)
		{
			choose(Get<CommonDialog>(dialog, "owner"));
			dialog.DialogResult = DialogResult.OK;
		}
	}
}
