/*
 * Lets the user choose a post-filter effect from the XML files in a Plugin\PostFilterEffect folder
 * beside the executable, and saves and restores that choice as an XML config string. The
 * constructor runs designer setup and resource loading, then lists each file's Display attribute
 * in the combo box. Two hashtables map display names to file paths and back. The Config getter
 * stores the selected file's path; the setter looks the path up and selects its entry, so a path
 * not loaded at construction is ignored.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace PostFilterUI
{
	public class UIControl : System.Windows.Forms.UserControl ,DXCTPlugin.IUIControl
	{
		private System.Windows.Forms.Label labelEffect;
		private System.Windows.Forms.ComboBox comboBoxEffect;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label labelTitle;
		private ToolTipLibrary.BallonToolTip ballonToolTip;

		/// <summary>
		/// Both maps are filled together in LoadEffectInfo: effectfiles goes from display name to
		/// path, effectnames from path to display name.
		/// </summary>
		protected System.Collections.Hashtable effectfiles = new System.Collections.Hashtable();
		protected System.Collections.Hashtable effectnames = new System.Collections.Hashtable();
		public UIControl()
		{
			InitializeComponent();

			meldaren.Resources.ResourceManager res = new meldaren.Resources.ResourceManager(typeof(UIControl));
			res.SetPropertiesFromResources(base.Controls,ballonToolTip );

			LoadEffects();
		}

		protected void LoadEffects()
		{
			// The application folder is everything up to the last backslash of the first argument,
			// e.g. "C:\App\x.exe" gives "C:\App\Plugin\PostFilterEffect".
			string cmdline = System.Environment.GetCommandLineArgs()[0];
			string appdir = cmdline.Substring(0,cmdline.LastIndexOf('\\')+1);
			string dirpath = appdir + @"Plugin\PostFilterEffect";

			// A missing or unreadable folder ends here with an empty list and no error.
			try
			{
				string []files = System.IO.Directory.GetFiles(dirpath,"*.xml");
				foreach(string file in files)
				{
					LoadEffectInfo(file);
				}
			}
			catch
			{
			}

		}


		protected void LoadEffectInfo(string filepath)
		{
			System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
			xml.XmlResolver = null;
			try
			{
				xml.Load(filepath);

				// Files with no root element or an empty Display attribute are skipped.
				if( xml.DocumentElement == null )
				{
					return;
				}
				string name = xml.DocumentElement.GetAttribute("Display");
				if( name.Length <= 0 )
				{
					return;
				}


				// A name already listed for another file gets this file's name added, so each
				// file is listed and mapped under its own name.
				if( effectfiles.ContainsKey(name) )
				{	name = name + " (" + System.IO.Path.GetFileName(filepath) + ")";	}
				comboBoxEffect.Items.Add(name);
				effectfiles.Add(name ,filepath );
				effectnames.Add(filepath ,name);
			}
			catch
			{
			}
		}



		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public string Config
		{
			get
			{
				return GetXmlConfig();
			}
			set
			{
				LoadXml(value);
			}
		}
		protected void LoadXml(string xml)
		{
			try
			{
				System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
				xmldoc.XmlResolver = null;
				// Malformed XML throws and is caught, leaving the current selection as it was.
				xmldoc.LoadXml(xml);
				System.Xml.XmlElement plugin = xmldoc.DocumentElement;
				if( plugin == null )
				{
					return;
				}

				
				// GetAttribute returns an empty string when Effect is absent, which SetEffect
				// finds in no map and ignores.
				string effect_file = plugin.GetAttribute("Effect");

				SetEffect(effect_file);
			}
			catch
			{
			}
		}
		protected string GetXmlConfig()
		{
			System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
			System.Xml.XmlElement plugin = xmldoc.CreateElement("Plugin");
			plugin.SetAttribute("Type","PostFilter");

			// With nothing selected the result is just <Plugin Type="PostFilter" />.
			string file = GetCurrentFile();
			if( file.Length > 0 )
			{	plugin.SetAttribute("Effect",file);	}

			xmldoc.AppendChild(plugin);

			return xmldoc.InnerXml;
		}
		protected string GetCurrentFile()
		{
			string disp = (string)comboBoxEffect.SelectedItem;

			if( disp == null )
			{	return string.Empty;	}

			if( effectfiles.ContainsKey(disp) == false )
			{	return string.Empty;	}

			return (string)effectfiles[disp];
		}

		protected void SetEffect(string file)
		{
			// The path must equal the stored key exactly, as written by GetXmlConfig.
			if( effectnames.ContainsKey(file) == false )
			{	return;	}
			string disp = (string)effectnames[file];

			if( disp.Length <= 0 )
			{	return;		}

			try
			{
				comboBoxEffect.SelectedItem = disp;
			}
			catch
			{
			}
		}


		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UIControl));
			this.labelEffect = new System.Windows.Forms.Label();
			this.comboBoxEffect = new System.Windows.Forms.ComboBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.ballonToolTip = new ToolTipLibrary.BallonToolTip(this.components);
			this.SuspendLayout();
			// 
			// labelEffect
			// 
			((System.Windows.Forms.Control)(this.labelEffect)).AccessibleDescription = resources.GetString("labelEffect.AccessibleDescription");
			((System.Windows.Forms.Control)(this.labelEffect)).AccessibleName = resources.GetString("labelEffect.AccessibleName");
			((System.Windows.Forms.Control)(this.labelEffect)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelEffect.Anchor")));
			this.labelEffect.AutoSize = ((bool)(resources.GetObject("labelEffect.AutoSize")));
			((System.Windows.Forms.Control)(this.labelEffect)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelEffect.Dock")));
			((System.Windows.Forms.Control)(this.labelEffect)).Enabled = ((bool)(resources.GetObject("labelEffect.Enabled")));
			((System.Windows.Forms.Control)(this.labelEffect)).Font = ((System.Drawing.Font)(resources.GetObject("labelEffect.Font")));
			this.labelEffect.Image = ((System.Drawing.Image)(resources.GetObject("labelEffect.Image")));
			this.labelEffect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEffect.ImageAlign")));
			this.labelEffect.ImageIndex = ((int)(resources.GetObject("labelEffect.ImageIndex")));
			this.labelEffect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelEffect.ImeMode")));
			((System.Windows.Forms.Control)(this.labelEffect)).Location = ((System.Drawing.Point)(resources.GetObject("labelEffect.Location")));
			((System.Windows.Forms.Control)(this.labelEffect)).Name = "labelEffect";
			((System.Windows.Forms.Control)(this.labelEffect)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelEffect.RightToLeft")));
			((System.Windows.Forms.Control)(this.labelEffect)).Size = ((System.Drawing.Size)(resources.GetObject("labelEffect.Size")));
			((System.Windows.Forms.Control)(this.labelEffect)).TabIndex = ((int)(resources.GetObject("labelEffect.TabIndex")));
			((System.Windows.Forms.Control)(this.labelEffect)).Text = resources.GetString("labelEffect.Text");
			this.labelEffect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEffect.TextAlign")));
			((System.Windows.Forms.Control)(this.labelEffect)).Visible = ((bool)(resources.GetObject("labelEffect.Visible")));
			// 
			// comboBoxEffect
			// 
			((System.Windows.Forms.Control)(this.comboBoxEffect)).AccessibleDescription = resources.GetString("comboBoxEffect.AccessibleDescription");
			((System.Windows.Forms.Control)(this.comboBoxEffect)).AccessibleName = resources.GetString("comboBoxEffect.AccessibleName");
			((System.Windows.Forms.Control)(this.comboBoxEffect)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxEffect.Anchor")));
			((System.Windows.Forms.Control)(this.comboBoxEffect)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxEffect.BackgroundImage")));
			((System.Windows.Forms.Control)(this.comboBoxEffect)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxEffect.Dock")));
			this.comboBoxEffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			((System.Windows.Forms.Control)(this.comboBoxEffect)).Enabled = ((bool)(resources.GetObject("comboBoxEffect.Enabled")));
			((System.Windows.Forms.Control)(this.comboBoxEffect)).Font = ((System.Drawing.Font)(resources.GetObject("comboBoxEffect.Font")));
			((System.Windows.Forms.Control)(this.comboBoxEffect)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxEffect.ImeMode")));
			this.comboBoxEffect.IntegralHeight = ((bool)(resources.GetObject("comboBoxEffect.IntegralHeight")));
			this.comboBoxEffect.ItemHeight = ((int)(resources.GetObject("comboBoxEffect.ItemHeight")));
			((System.Windows.Forms.Control)(this.comboBoxEffect)).Location = ((System.Drawing.Point)(resources.GetObject("comboBoxEffect.Location")));
			this.comboBoxEffect.MaxDropDownItems = ((int)(resources.GetObject("comboBoxEffect.MaxDropDownItems")));
			this.comboBoxEffect.MaxLength = ((int)(resources.GetObject("comboBoxEffect.MaxLength")));
			((System.Windows.Forms.Control)(this.comboBoxEffect)).Name = "comboBoxEffect";
			((System.Windows.Forms.Control)(this.comboBoxEffect)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxEffect.RightToLeft")));
			((System.Windows.Forms.Control)(this.comboBoxEffect)).Size = ((System.Drawing.Size)(resources.GetObject("comboBoxEffect.Size")));
			((System.Windows.Forms.Control)(this.comboBoxEffect)).TabIndex = ((int)(resources.GetObject("comboBoxEffect.TabIndex")));
			((System.Windows.Forms.Control)(this.comboBoxEffect)).Text = resources.GetString("comboBoxEffect.Text");
			((System.Windows.Forms.Control)(this.comboBoxEffect)).Visible = ((bool)(resources.GetObject("comboBoxEffect.Visible")));
			// 
			// labelTitle
			// 
			((System.Windows.Forms.Control)(this.labelTitle)).AccessibleDescription = resources.GetString("labelTitle.AccessibleDescription");
			((System.Windows.Forms.Control)(this.labelTitle)).AccessibleName = resources.GetString("labelTitle.AccessibleName");
			((System.Windows.Forms.Control)(this.labelTitle)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelTitle.Anchor")));
			this.labelTitle.AutoSize = ((bool)(resources.GetObject("labelTitle.AutoSize")));
			((System.Windows.Forms.Control)(this.labelTitle)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelTitle.Dock")));
			((System.Windows.Forms.Control)(this.labelTitle)).Enabled = ((bool)(resources.GetObject("labelTitle.Enabled")));
			((System.Windows.Forms.Control)(this.labelTitle)).Font = ((System.Drawing.Font)(resources.GetObject("labelTitle.Font")));
			this.labelTitle.Image = ((System.Drawing.Image)(resources.GetObject("labelTitle.Image")));
			this.labelTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTitle.ImageAlign")));
			this.labelTitle.ImageIndex = ((int)(resources.GetObject("labelTitle.ImageIndex")));
			this.labelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelTitle.ImeMode")));
			((System.Windows.Forms.Control)(this.labelTitle)).Location = ((System.Drawing.Point)(resources.GetObject("labelTitle.Location")));
			((System.Windows.Forms.Control)(this.labelTitle)).Name = "labelTitle";
			((System.Windows.Forms.Control)(this.labelTitle)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelTitle.RightToLeft")));
			((System.Windows.Forms.Control)(this.labelTitle)).Size = ((System.Drawing.Size)(resources.GetObject("labelTitle.Size")));
			((System.Windows.Forms.Control)(this.labelTitle)).TabIndex = ((int)(resources.GetObject("labelTitle.TabIndex")));
			((System.Windows.Forms.Control)(this.labelTitle)).Text = resources.GetString("labelTitle.Text");
			this.labelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTitle.TextAlign")));
			((System.Windows.Forms.Control)(this.labelTitle)).Visible = ((bool)(resources.GetObject("labelTitle.Visible")));
			// 
			// UIControl
			// 
			base.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			base.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			base.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			base.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			base.Controls.Add(this.labelTitle);
			base.Controls.Add(this.comboBoxEffect);
			base.Controls.Add(this.labelEffect);
			base.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			base.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			base.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			base.Name = "UIControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			base.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion
	}
}
