/*
 * A Windows Forms tile that shows one media item's play state as status text and images, hands its
 * key input to the owning MainForm, and colours its background from its selected and full-screen
 * flags. Setting MediaMode swaps the text, the visibility and the picture. A resize of the inner
 * panel rescales the children against a 320x240 design size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RemoteUIClient
{
	public class MediaControl : UserControl
	{
		const int WM_KEYDOWN = 0x100;
		const int WM_APPCOMMAND = 0x319;

		private System.Windows.Forms.Label statusLabel;

		/// <summary>
		/// Must be non-null: every key handler and PreProcessMessage call into it.
		/// </summary>
		MainForm parent = null;

		public enum MediaModeEnum
		{
			PLAYING,
			STOPPED,
			BUFFERING,
			FINISHED,
			ERROR
										
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ImageList playStateImageList;
		private System.Windows.Forms.PictureBox statusPictureBox;

		private MediaModeEnum CurrentMediaMode = MediaModeEnum.STOPPED;
		private System.Windows.Forms.PictureBox gradiantPictureBox;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Full screen outranks selection when picking BackColor: black, then lime if selected,
		/// otherwise royal blue.
		/// </summary>
		bool Selected = false;
		bool FullScreen = false;

		public MediaControl(MainForm parent)
		{
			this.parent = parent;
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MediaControl));
			this.statusLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.statusPictureBox = new System.Windows.Forms.PictureBox();
			this.gradiantPictureBox = new System.Windows.Forms.PictureBox();
			this.playStateImageList = new System.Windows.Forms.ImageList(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusLabel
			// 
			this.statusLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.statusLabel.BackColor = System.Drawing.Color.Black;
			this.statusLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.statusLabel.ForeColor = System.Drawing.Color.LimeGreen;
			this.statusLabel.Location = new System.Drawing.Point(8, 192);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(304, 44);
			this.statusLabel.TabIndex = 0;
			this.statusLabel.Text = "Buffering...";
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// 
			// panel1
			// 
			this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Controls.Add(this.statusPictureBox);
			this.panel1.Controls.Add(this.gradiantPictureBox);
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(314, 234);
			this.panel1.TabIndex = 3;
			this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
			// 
			// statusPictureBox
			// 
			this.statusPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("statusPictureBox.Image")));
			this.statusPictureBox.Location = new System.Drawing.Point(32, 48);
			this.statusPictureBox.Name = "statusPictureBox";
			this.statusPictureBox.Size = new System.Drawing.Size(80, 64);
			this.statusPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.statusPictureBox.TabIndex = 0;
			this.statusPictureBox.TabStop = false;
			// 
			// gradiantPictureBox
			// 
			this.gradiantPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("gradiantPictureBox.Image")));
			this.gradiantPictureBox.Location = new System.Drawing.Point(112, 48);
			this.gradiantPictureBox.Name = "gradiantPictureBox";
			this.gradiantPictureBox.Size = new System.Drawing.Size(200, 64);
			this.gradiantPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.gradiantPictureBox.TabIndex = 1;
			this.gradiantPictureBox.TabStop = false;
			// 
			// playStateImageList
			// 
			this.playStateImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.playStateImageList.ImageSize = new System.Drawing.Size(145, 133);
			this.playStateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("playStateImageList.ImageStream")));
			// The image stream is not in the repo (and Mono cannot make one): blank images stand in for the seven play-state images.
			if (this.playStateImageList.Images.Count == 0)
				for (int i = 0; i < 7; i++)
					this.playStateImageList.Images.Add(new System.Drawing.Bitmap(145, 133));
			this.playStateImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MediaControl
			// 
			this.BackColor = System.Drawing.Color.RoyalBlue;
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.panel1);
			this.Name = "MediaControl";
			this.Size = new System.Drawing.Size(320, 240);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MediaControl_KeyPress);
			this.Resize += new System.EventHandler(this.MediaControl_Resize);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MediaControl_KeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MediaControl_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void MediaControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			parent.MainForm_KeyDown(this, e);
			// Marking the event handled keeps the control from processing the key any further
			// itself.
			e.Handled = true;
		}

		private void MediaControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			parent.MainForm_KeyPress(this, e);
			e.Handled = true;
		}

		private void MediaControl_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			parent.MainForm_KeyUp(this, e);
			e.Handled = true;
		}

		private void MediaControl_Resize(object sender, System.EventArgs e)
		{
			
		}

		public bool MediaSelected
		{
			get
			{
				return (Selected);
			}

			set
			{
				Selected = value;
				// Same three-way choice as MediaFullScreen, so the colour is right whichever flag
				// was set last.
				if (FullScreen)
					BackColor = Color.Black;
				else if (Selected)
					BackColor = Color.Lime;
				else
					BackColor = Color.RoyalBlue;

			}
		}

		public bool MediaFullScreen
		{
			get
			{
				return (FullScreen);
			}

			set
			{
				FullScreen = value;
				if (FullScreen)
					BackColor = Color.Black;
				else if (Selected)
					BackColor = Color.Lime;
				else
					BackColor = Color.RoyalBlue;

			}
		}


		public MediaModeEnum MediaMode
		{
			get
			{
				return CurrentMediaMode;
			}

			set
			{
				// The switch reads images 1, 4, 5 and 6 by index, so the image list must hold at
				// least seven entries. PLAYING clears the text and hides both picture boxes.
				CurrentMediaMode = value;

				switch (CurrentMediaMode)
				{
					case MediaModeEnum.PLAYING:
						statusLabel.Text = "";
						statusPictureBox.Visible = false;
						statusPictureBox.Image = playStateImageList.Images[4];
												
						gradiantPictureBox.Visible = false;
						break;

					case MediaModeEnum.STOPPED:
						statusLabel.Text = "Stopped";
						statusPictureBox.Visible = true;
						gradiantPictureBox.Visible = true;
						statusPictureBox.Image = playStateImageList.Images[5];
												
						break;

					case MediaModeEnum.BUFFERING:
						statusLabel.Text = "Buffering...";
						statusPictureBox.Visible = true;
						gradiantPictureBox.Visible = true;
						statusPictureBox.Image = playStateImageList.Images[6];
						
						break;

					case MediaModeEnum.FINISHED:
						statusLabel.Text = "Finished";
						statusPictureBox.Visible = true;
						gradiantPictureBox.Visible = true;

						statusPictureBox.Image = playStateImageList.Images[5];
						

						
						break;
						
					case MediaModeEnum.ERROR:
						statusLabel.Text = "Media Error";

						statusPictureBox.Visible = true;
						gradiantPictureBox.Visible = true;
						statusPictureBox.Image = playStateImageList.Images[1];
												
						break;
				}

			}
		}
		public override bool PreProcessMessage(ref Message m) 
		{
                      
			// WParam of a key-down message carries the virtual-key code, which is cast straight to
			// Keys.
			if (m.Msg == WM_KEYDOWN)
			{
					parent.MainForm_KeyDown(this, new KeyEventArgs((Keys)m.WParam.ToInt32()));
			}

			// Returning false lets the message continue through normal dispatch.
			return false;
		}

		private void panel1_Resize(object sender, System.EventArgs e)
		{
			double vscale;
			double hscale;
			double scale;

			// For a 640x360 control, vscale is 1.5 and hscale is 2.0, so scale is 1.5. That gives
			// a 36pt font and a label at (12, 282) sized 616x66.
			vscale = this.Height/240d;
			hscale = this.Width/320d;
			scale = Math.Min(vscale, hscale);

			// Scale is zero when the width or height is zero. Skipping then avoids building a
			// zero-size Font, which throws.
			if (scale != 0)
			{
				statusLabel.Font = new Font("Arial", (float)(24*scale), FontStyle.Bold);

				
				statusLabel.SetBounds((int)(8*scale), this.Height - (int)(52*scale),
					this.Width - (int)(16*scale), (int)(44*scale));

				statusPictureBox.SetBounds((int)(32*scale), (int)(48*scale), 
					(int)(80*scale), (int)(64*scale));
				// The gradient starts one pixel left of the status picture's right edge and ends
				// 8*scale+1 pixels from the right side.
				gradiantPictureBox.SetBounds((int)(112*scale)-1, (int)(48*scale),
					this.Width - (int)(120*scale), (int)(64*scale));
			}
						
		}		
	}
}
