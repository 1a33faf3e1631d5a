// Stand-in for the host application's plug-in interface assembly, which no registry serves:
// only the members that PostFilterUI implements.
namespace DXCTPlugin
{
	public interface IUIPlugIn
	{
		string Displayname
		{
			get;
		}

		string Typename
		{
			get;
		}

		string Description
		{
			get;
		}

		string Category
		{
			get;
		}

		System.Drawing.Icon Displayicon
		{
			get;
		}

		System.Windows.Forms.Control CreateUIControl();
	}

	public interface IUIControl
	{
		string Config
		{
			get;
			set;
		}
	}
}
