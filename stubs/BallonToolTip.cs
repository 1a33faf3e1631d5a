// Stand-in for the outside balloon tooltip library, which no registry serves: it hands on to
// System.Windows.Forms.ToolTip shown as a balloon.
namespace ToolTipLibrary
{
	public class BallonToolTip : System.Windows.Forms.ToolTip
	{
		public BallonToolTip(System.ComponentModel.IContainer container) : base(container)
		{
			this.IsBalloon = true;
		}
	}
}
