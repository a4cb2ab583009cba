using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
		/// Runs act on the modal window that the next call opens: a timer started on this thread
		/// ticks inside the modal loop.
		/// </summary>
		public static void OnModal(Action<Form> act)
		{
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (dialog == null)
					return;
				timer.Stop();
				act(dialog);
			};
			timer.Start();
		}
	}
}
