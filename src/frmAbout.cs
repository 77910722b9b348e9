/*
 * Shows an about dialog whose controls are all built in code by InitializeComponent before
 * Construct attaches the event handlers. On load, the name label's text is replaced by a title
 * that includes the application's product version. The OK button and the Escape key both close the
 * form. The link opens its own text as an http address.
 */
#region Imports
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Korduene;
using Korduene.Designer;
using Korduene.Designer.Components;
using Win81ToUSB;
#endregion

namespace Win81ToUSB
{
	public class frmAbout : Form
	{
		private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
		
		private Korduene.Designer.Components.Button Button1 = new Korduene.Designer.Components.Button();
		private Korduene.Designer.Components.TextBox TextBox1 = new Korduene.Designer.Components.TextBox();
		private Korduene.Designer.Components.LinkLabel LinkLabel1 = new Korduene.Designer.Components.LinkLabel();
		private Korduene.Designer.Components.Label Label3 = new Korduene.Designer.Components.Label();
		private Korduene.Designer.Components.Label Label2 = new Korduene.Designer.Components.Label();
		private Korduene.Designer.Components.Label Label1 = new Korduene.Designer.Components.Label();
		private Korduene.Designer.Components.Label lblName = new Korduene.Designer.Components.Label();
		
		[System.Diagnostics.DebuggerStepThrough()]
		public frmAbout()
		{
			InitializeComponent();
			
			Construct();
		}
		
		
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only when disposing is true, but the base disposal
			// runs in both cases.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		public void InitializeComponent()
		{
			this.SuspendLayout();
			
			AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			ClientSize = new System.Drawing.Size(406, 271);
			AllowDrop = true;
			Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			AutoScroll = false;
			AutoSize = false;
			BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
			ControlBox = true;
			Dock = System.Windows.Forms.DockStyle.None;
			Enabled = true;
			Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
			ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			Icon = null;
			IsMdiContainer = false;
			KeyPreview = true;
			Location = new System.Drawing.Point(15, 15);
			MaximizeBox = true;
			MaximumSize = new System.Drawing.Size(0, 0);
			MinimizeBox = true;
			MinimumSize = new System.Drawing.Size(0, 0);
			Opacity = 1.0;
			RightToLeft = System.Windows.Forms.RightToLeft.No;
			RightToLeftLayout = false;
			ShowIcon = true;
			ShowInTaskbar = true;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Auto;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "About Korduene - Win8.1ToUSB";
			TopMost = false;
			TransparencyKey = System.Drawing.Color.Empty;
			UseWaitCursor = false;
			WindowState = System.Windows.Forms.FormWindowState.Normal;
			
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			Button1.AllowDrop = false;
			Button1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			Button1.AutoEllipsis = false;
			Button1.AutoSize = false;
			Button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
			Button1.BorderColor = System.Drawing.Color.Empty;
			Button1.BorderSize = 1;
			Button1.CheckedBackColor = System.Drawing.Color.Empty;
			Button1.DialogResult = System.Windows.Forms.DialogResult.None;
			Button1.Dock = System.Windows.Forms.DockStyle.None;
			Button1.Enabled = true;
			Button1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			Button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
			Button1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			Button1.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Button1.Location = new System.Drawing.Point(319, 236);
			Button1.MaximumSize = new System.Drawing.Size(0, 0);
			Button1.MinimumSize = new System.Drawing.Size(0, 0);
			Button1.MouseDownBackColor = System.Drawing.Color.Empty;
			Button1.MouseOverBackColor = System.Drawing.Color.Empty;
			Button1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Button1.Size = new System.Drawing.Size(75, 23);
			Button1.TabIndex = 6;
			Button1.TabStop = true;
			Button1.Text = "OK";
			Button1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Button1.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			Button1.ToolTip = "";
			Button1.UseCompatibleTextRendering = false;
			Button1.UseMnemonic = true;
			Button1.UseVisualStyleBackColor = true;
			Button1.UseWaitCursor = false;
			TextBox1.AcceptsReturn = false;
			TextBox1.AcceptsTab = false;
			TextBox1.AllowDrop = false;
			TextBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			TextBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
			TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			TextBox1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			TextBox1.Dock = System.Windows.Forms.DockStyle.None;
			TextBox1.Enabled = true;
			TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
			TextBox1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			TextBox1.HideSelection = true;
			TextBox1.Location = new System.Drawing.Point(12, 91);
			TextBox1.MaximumSize = new System.Drawing.Size(0, 0);
			TextBox1.MaxLength = 32767;
			TextBox1.MinimumSize = new System.Drawing.Size(0, 0);
			TextBox1.Multiline = true;
			TextBox1.ReadOnly = true;
			TextBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			TextBox1.ScrollBars = System.Windows.Forms.ScrollBars.None;
			TextBox1.ShortcutsEnabled = true;
			TextBox1.Size = new System.Drawing.Size(382, 139);
			TextBox1.TabIndex = 5;
			TextBox1.TabStop = true;
			TextBox1.Text = "This version of the software is free to use, however you may not sell, reverse-engineer, decompile, or disassemble this software. All rights reserved to it's author. Please note that, this program is part of Korduene project samples, the source of this program is for educational purposes only, you may NOT recompile and redistribute it.\r\nDISCLAIMER: This software is provided 'as-is', without any express or implied warranty. In no event will the author be held liable for any damages or data loss arising from the use of this software. This software uses DiscUtls, Read license here http://discutils.codeplex.com/license\r\n";
			TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			TextBox1.ToolTip = "";
			TextBox1.UseSystemPasswordChar = false;
			TextBox1.UseWaitCursor = false;
			TextBox1.WordWrap = true;
			LinkLabel1.ActiveLinkColor = System.Drawing.Color.FromArgb(255, 0, 0);
			LinkLabel1.AllowDrop = false;
			LinkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			LinkLabel1.AutoEllipsis = false;
			LinkLabel1.AutoSize = true;
			LinkLabel1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			LinkLabel1.DisabledLinkColor = System.Drawing.Color.FromArgb(133, 133, 133);
			LinkLabel1.Dock = System.Windows.Forms.DockStyle.None;
			LinkLabel1.Enabled = true;
			LinkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
			LinkLabel1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			LinkLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			LinkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
			LinkLabel1.LinkColor = System.Drawing.Color.FromArgb(0, 0, 255);
			LinkLabel1.LinkVisited = false;
			LinkLabel1.Location = new System.Drawing.Point(63, 70);
			LinkLabel1.MaximumSize = new System.Drawing.Size(0, 0);
			LinkLabel1.MinimumSize = new System.Drawing.Size(0, 0);
			LinkLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			LinkLabel1.Size = new System.Drawing.Size(102, 13);
			LinkLabel1.TabIndex = 4;
			LinkLabel1.TabStop = true;
			LinkLabel1.Text = "www.tool-vendor.example";
			LinkLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			LinkLabel1.ToolTip = "";
			LinkLabel1.UseCompatibleTextRendering = false;
			LinkLabel1.UseMnemonic = true;
			LinkLabel1.UseWaitCursor = false;
			LinkLabel1.VisitedLinkColor = System.Drawing.Color.FromArgb(128, 0, 128);
			Label3.AllowDrop = false;
			Label3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			Label3.AutoEllipsis = false;
			Label3.AutoSize = true;
			Label3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			Label3.Dock = System.Windows.Forms.DockStyle.None;
			Label3.Enabled = true;
			Label3.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
			Label3.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			Label3.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Label3.Location = new System.Drawing.Point(12, 51);
			Label3.MaximumSize = new System.Drawing.Size(0, 0);
			Label3.MinimumSize = new System.Drawing.Size(0, 0);
			Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label3.Size = new System.Drawing.Size(192, 13);
			Label3.TabIndex = 3;
			Label3.Text = "This software was made with Korduene";
			Label3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			Label3.ToolTip = "";
			Label3.UseCompatibleTextRendering = false;
			Label3.UseMnemonic = true;
			Label3.UseWaitCursor = false;
			Label2.AllowDrop = false;
			Label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			Label2.AutoEllipsis = false;
			Label2.AutoSize = true;
			Label2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			Label2.Dock = System.Windows.Forms.DockStyle.None;
			Label2.Enabled = true;
			Label2.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
			Label2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			Label2.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Label2.Location = new System.Drawing.Point(13, 70);
			Label2.MaximumSize = new System.Drawing.Size(0, 0);
			Label2.MinimumSize = new System.Drawing.Size(0, 0);
			Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label2.Size = new System.Drawing.Size(49, 13);
			Label2.TabIndex = 2;
			Label2.Text = "Website:";
			Label2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			Label2.ToolTip = "";
			Label2.UseCompatibleTextRendering = false;
			Label2.UseMnemonic = true;
			Label2.UseWaitCursor = false;
			Label1.AllowDrop = false;
			Label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			Label1.AutoEllipsis = false;
			Label1.AutoSize = true;
			Label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			Label1.Dock = System.Windows.Forms.DockStyle.None;
			Label1.Enabled = true;
			Label1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
			Label1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			Label1.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Label1.Location = new System.Drawing.Point(12, 32);
			Label1.MaximumSize = new System.Drawing.Size(0, 0);
			Label1.MinimumSize = new System.Drawing.Size(0, 0);
			Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label1.Size = new System.Drawing.Size(228, 13);
			Label1.TabIndex = 1;
			Label1.Text = "Copyright ©2015 Korduene. All rights reserved.";
			Label1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			Label1.ToolTip = "";
			Label1.UseCompatibleTextRendering = false;
			Label1.UseMnemonic = true;
			Label1.UseWaitCursor = false;
			lblName.AllowDrop = false;
			lblName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			lblName.AutoEllipsis = false;
			lblName.AutoSize = true;
			lblName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			lblName.Dock = System.Windows.Forms.DockStyle.None;
			lblName.Enabled = true;
			lblName.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
			lblName.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			lblName.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lblName.Location = new System.Drawing.Point(13, 13);
			lblName.MaximumSize = new System.Drawing.Size(0, 0);
			lblName.MinimumSize = new System.Drawing.Size(0, 0);
			lblName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			lblName.Size = new System.Drawing.Size(131, 13);
			lblName.TabIndex = 0;
			lblName.Text = "Korduene - Win8.1ToUSB";
			lblName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			lblName.ToolTip = "";
			lblName.UseCompatibleTextRendering = false;
			lblName.UseMnemonic = true;
			lblName.UseWaitCursor = false;
			Controls.Add(Button1);
			Controls.Add(TextBox1);
			Controls.Add(LinkLabel1);
			Controls.Add(Label3);
			Controls.Add(Label2);
			Controls.Add(Label1);
			Controls.Add(lblName);
			ResumeLayout(false);
		}
		
		private void this_Load(System.Object sender, System.EventArgs e)
		{
			
			My_frmAbout_Load();
			
		}		
		private  string My_frmAbout_Load_GetTitle()
		{
			return "Korduene - Win8.1ToUSB v" + Application.ProductVersion;
		}
		private void Button1_Click(System.Object sender, System.EventArgs e)
		{
			
			My_Button1_Click();
			
		}		
		private void LinkLabel1_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the website that the link shows.
			Process.Start("http://" + LinkLabel1.Text);
		}
		private void Construct()
		{
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(Form_KeyDown);
			Load += new System.EventHandler(this_Load);
			
			Button1.Click += new System.EventHandler(Button1_Click);
			LinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(LinkLabel1_LinkClicked);
			
		}
		
		/// <summary>
		/// Every message is passed to the base form unchanged.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
		}
		
		
		#region Custom Event Functions
		
		public void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is true, so Escape reaches this handler even when a child control has
			// focus; other keys are ignored.
			if (e.KeyCode == Keys.Escape) {
				My_Button1_Click();
			}
		}
		
		
		
		public void My_frmAbout_Load(){
			lblName.Text = My_frmAbout_Load_GetTitle();
		}

		public void My_Button1_Click(){
			Close();
		}

		#endregion
		
	}
}
