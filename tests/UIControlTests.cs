/*
 * Tests exercise the PostFilterUI plug-in only through its DXCTPlugin interfaces. Each test writes
 * effect descriptor files, then creates the control, because the combo box is filled when the
 * control is built: Create before Effect sees an empty list. Config is checked both ways as a
 * Plugin element with Type "PostFilter" and an optional Effect attribute holding the descriptor
 * path that Effect returns. The last test checks the panel's texts, layout and balloon tooltip.
 */
using System.Windows.Forms;
using Xunit;

namespace PostFilterUI.Tests
{
	/// <summary>
	/// Each test runs in its own temporary working directory, where the control looks for
	/// its Plugin\PostFilterEffect folder; the tests stay in this one class so they never
	/// run side by side.
	/// </summary>
	public class UIControlTests : System.IDisposable
	{
		private string olddir;
		private string workdir;

		public UIControlTests()
		{
			// The current directory is process-wide, so Dispose puts this back before deleting
			// workdir; later code would otherwise start in a removed folder.
			olddir = System.Environment.CurrentDirectory;
			// A random folder name means no Plugin folder exists until a test calls Effect.
			workdir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
			System.IO.Directory.CreateDirectory(workdir);
			System.Environment.CurrentDirectory = workdir;
		}

		public void Dispose()
		{
			System.Environment.CurrentDirectory = olddir;
			System.IO.Directory.Delete(workdir, true);
		}

		/// <summary>
		/// The control lists the folder whose name holds the backslash, then loads each file
		/// through XmlDocument.Load, which reads the path as a URI and so turns the backslash into
		/// a folder separator under Mono: the descriptor goes into both.
		/// </summary>
		private static string Effect(string file, string content)
		{
			foreach(string dir in new string[] { @"Plugin\PostFilterEffect", "Plugin/PostFilterEffect" })
			{
				System.IO.Directory.CreateDirectory(dir);
				System.IO.File.WriteAllText(dir + "/" + file, content);
			}
			// The path mixes both separators, for example "Plugin\PostFilterEffect/Sepia.xml",
			// which is the exact form the tests expect inside Config.
			return @"Plugin\PostFilterEffect/" + file;
		}

		private static Control Create()
		{
			return new PostFilterUI.UIPlugin().CreateUIControl();
		}

		private static ComboBox ComboBox(Control control)
		{
			// Finds the box by its Name; a missing control gives null, and the cast passes null
			// on.
			return (ComboBox)control.Controls["comboBoxEffect"];
		}

		[Fact]
		public void PluginNamesItselfAndCreatesTheControl()
		{
			DXCTPlugin.IUIPlugIn plugin = new PostFilterUI.UIPlugin();
			Assert.Equal("Post Filter", plugin.Displayname);
			Assert.Equal("PostFilter", plugin.Typename);
			Assert.Equal("", plugin.Description);
			Assert.Equal("unknown", plugin.Category);
			Assert.Null(plugin.Displayicon);
			Control control = plugin.CreateUIControl();
			Assert.IsType<PostFilterUI.UIControl>(control);
			Assert.StartsWith("<Plugin Type=\"" + plugin.Typename + "\"", ((DXCTPlugin.IUIControl)control).Config);
		}

		[Fact]
		public void ListsEachDescriptorByDisplayName()
		{
			Effect("Sepia.xml", "<Effect Display=\"Sepia\" />");
			Effect("Mono.xml", "<Effect Display=\"Monochrome\" />");
			ComboBox box = ComboBox(Create());
			Assert.Equal(2, box.Items.Count);
			Assert.True(box.Items.Contains("Sepia"));
			Assert.True(box.Items.Contains("Monochrome"));
		}

		[Fact]
		public void SkipsDescriptorsWithoutDisplayOrNotXml()
		{
			// With no Plugin folder at all the list is empty rather than the constructor failing.
			Assert.Empty(ComboBox(Create()).Items);
			Effect("Blank.xml", "<Effect Display=\"\" />");
			Effect("None.xml", "<Effect />");
			Effect("Text.xml", "not xml");
			Effect("Sepia.xml", "<Effect Display=\"Sepia\" />");
			// Of four files only Sepia is listed: an empty Display, a missing Display and
			// unparsable text are each dropped.
			Assert.Equal(new object[] { "Sepia" }, new System.Collections.ArrayList(ComboBox(Create()).Items).ToArray());
		}

		[Fact]
		public void ConfigSavesTheChosenEffect()
		{
			string path = Effect("Sepia.xml", "<Effect Display=\"Sepia\" />");
			Control control = Create();
			DXCTPlugin.IUIControl ui = (DXCTPlugin.IUIControl)control;
			// Before any selection, Config carries no Effect attribute.
			Assert.Equal("<Plugin Type=\"PostFilter\" />", ui.Config);
			ComboBox(control).SelectedItem = "Sepia";
			Assert.Equal("<Plugin Type=\"PostFilter\" Effect=\"" + path + "\" />", ui.Config);

			// Both descriptors show "Sepia", so the test selects by index and accepts either
			// order, since the listing order is not fixed.
			string other = Effect("Warm.xml", "<Effect Display=\"Sepia\" />");
			control = Create();
			ui = (DXCTPlugin.IUIControl)control;
			string[] configs = new string[2];
			for(int i = 0; i < 2; i++)
			{
				ComboBox(control).SelectedIndex = i;
				configs[i] = ui.Config;
			}
			Assert.Contains("<Plugin Type=\"PostFilter\" Effect=\"" + path + "\" />", configs);
			Assert.Contains("<Plugin Type=\"PostFilter\" Effect=\"" + other + "\" />", configs);
		}

		[Fact]
		public void ConfigRestoresTheEffectWithThatPath()
		{
			Effect("Sepia.xml", "<Effect Display=\"Sepia\" />");
			string path = Effect("Mono.xml", "<Effect Display=\"Monochrome\" />");
			Control control = Create();
			((DXCTPlugin.IUIControl)control).Config = "<Plugin Type=\"PostFilter\" Effect=\"" + path + "\" />";
			Assert.Equal("Monochrome", ComboBox(control).SelectedItem);
		}

		[Fact]
		public void ConfigWithUnknownPathOrNotXmlKeepsTheSelection()
		{
			Effect("Sepia.xml", "<Effect Display=\"Sepia\" />");
			Control control = Create();
			DXCTPlugin.IUIControl ui = (DXCTPlugin.IUIControl)control;
			ComboBox(control).SelectedItem = "Sepia";
			// Neither an unknown path nor unparsable text may clear the earlier selection.
			ui.Config = "<Plugin Type=\"PostFilter\" Effect=\"Other/Sepia.xml\" />";
			ui.Config = "not xml";
			Assert.Equal("Sepia", ComboBox(control).SelectedItem);
		}

		[Fact]
		public void PanelIsLaidOutFromItsResources()
		{
			Control control = Create();
			Control title = control.Controls["labelTitle"];
			Control label = control.Controls["labelEffect"];
			ComboBox box = ComboBox(control);
			Assert.Equal("Post Filter", title.Text);
			Assert.Equal("Effect", label.Text);
			Assert.True(title.Bottom <= label.Top);
			Assert.True(label.Right <= box.Left);
			Assert.True(box.Visible && box.Enabled);
			// The tooltip is held in a private field, so reflection reads it; its text comes from
			// the control's resources.
			ToolTip tip = (ToolTip)typeof(PostFilterUI.UIControl).GetField("ballonToolTip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(control);
			Assert.True(tip.IsBalloon);
			Assert.Equal("Choose the post-filter effect to apply.", tip.GetToolTip(box));
		}
	}
}
