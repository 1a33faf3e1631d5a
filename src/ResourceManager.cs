namespace meldaren.Resources
{
	/// <summary>
	/// Reads a type's resources as System.Resources.ResourceManager does, and sets the
	/// "<control's Name>.ToolTip" strings among them on a balloon tooltip.
	/// </summary>
	public class ResourceManager : System.Resources.ResourceManager
	{
		public ResourceManager(System.Type type) : base(type)
		{
		}

		public void SetPropertiesFromResources(System.Windows.Forms.Control.ControlCollection controls, ToolTipLibrary.BallonToolTip tooltip)
		{
			foreach(System.Windows.Forms.Control control in controls)
			{
				string text = GetString(control.Name + ".ToolTip");
				if( text != null )
				{
					tooltip.SetToolTip(control, text);
				}
				SetPropertiesFromResources(control.Controls, tooltip);
			}
		}
	}
}
