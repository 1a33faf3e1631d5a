// Stands in for the host application: loads a plug-in assembly, shows each UI plug-in's control
// in a dialog, restores its Config from the second argument and prints it on OK.
using System;
using System.Windows.Forms;

namespace Host
{
	public class Host
	{
		[STAThread]
		public static void Main(string[] args)
		{
			System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(args[0]);
			foreach(Type type in assembly.GetExportedTypes())
			{
				if( type.IsClass == false || typeof(DXCTPlugin.IUIPlugIn).IsAssignableFrom(type) == false )
				{	continue;	}

				DXCTPlugin.IUIPlugIn plugin = (DXCTPlugin.IUIPlugIn)Activator.CreateInstance(type);
				Console.WriteLine("{0} ({1}), {2}: {3}", plugin.Displayname, plugin.Typename, plugin.Category, plugin.Description);

				Control control = plugin.CreateUIControl();
				if( args.Length > 1 )
				{
					((DXCTPlugin.IUIControl)control).Config = args[1];
				}

				Form form = new Form();
				form.Text = plugin.Displayname;
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.Top = control.Bottom;
				form.AcceptButton = ok;
				form.ClientSize = new System.Drawing.Size(control.Width, control.Bottom + ok.Height);
				form.Controls.Add(control);
				form.Controls.Add(ok);
				if( form.ShowDialog() == DialogResult.OK )
				{
					Console.WriteLine(((DXCTPlugin.IUIControl)control).Config);
				}
			}
		}
	}
}
