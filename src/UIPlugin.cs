/*
 * Registers the post filter with the host under fixed names, an empty description and no icon,
 * creating a new UIControl on each CreateUIControl call.
 */
using System.Windows.Forms;

namespace PostFilterUI
{
	public class UIPlugin :DXCTPlugin.IUIPlugIn 
	{
		#region IUIPlugIn メンバ
		public string Displayname
		{
			get
			{
				return "Post Filter";
			}
		}

		public string Typename
		{
			get { return "PostFilter"; }
		}

		public string Description
		{
			get { return ""; }
		}

		public string Category
		{
			get { return "unknown"; }
		}

		public System.Drawing.Icon Displayicon
		{
			get { return null; }
		}


		public Control CreateUIControl()
		{
			return new UIControl();
		}

		#endregion
	}
}
