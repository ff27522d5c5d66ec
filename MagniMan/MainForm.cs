/*
 * Shows a borderless, topmost, semi-transparent window that follows the mouse and shows the screen
 * area around the cursor at twice its size. A mouse hook and a 250 ms timer both call
 * CaptureScreen, which copies the area into a bitmap and repaints the form with it. Moving the
 * mouse left and right quickly fades the window out. A window message toggles fading or following,
 * and the fade timer changes Opacity in small steps.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace MagniMan
{
	public class MainForm : System.Windows.Forms.Form
	{
		private const int SRCCOPY = 0x00CC0020;
		private System.ComponentModel.IContainer components;
		private MouseHook myHook;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timClose;
		private System.Windows.Forms.Timer timFade;
		/// <summary>
		/// Counts horizontal direction reversals; timClose resets it every 200 ms, so more than two
		/// reversals within one interval trigger a fade-out.
		/// </summary>
		private int dirChange;
		private int clientMouseX,clientMouseY;
		private System.Drawing.Point mousePos;
		private System.Drawing.Image myImage
;
		private bool mouseFollow = true;
		/// <summary>
		/// Whether the last horizontal move seen by newLocation went to the right.
		/// </summary>
		private bool rechts;
		/// <summary>
		/// True while the window is shown or fading in, false while fading out or hidden.
		/// </summary>
		private bool fadeIn = true;
		private double maxOpacity = 0.8;
		public MainForm()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			myHook = new MouseHook();
			myHook.OnMouseActivity += new MouseEventHandler(myHook_OnMouseActivity);
			SetStartPoint();
			
		}

		public void CaptureScreen()
		{
			int desktopwindow = User32.GetDesktopWindow();			
			int srcDC = User32.GetWindowDC(desktopwindow);
			int memDC = GDI32.CreateCompatibleDC(srcDC);
			
			int bmp = GDI32.CreateCompatibleBitmap(srcDC, Width, Height);		
			
			
			
			// The source area is half the form's size and centred on the cursor. For example, with
			// a 200x150 form and the mouse at (500,400), x=450, y=363, and the source is 100x75.
			int x = mousePos.X-Width/4;
			if (x<GetMinX())
				x=GetMinX();
			// Upper clamps use only the primary screen, while the lower clamps use the leftmost
			// and topmost edges of all screens.
			if (x>System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-Width/2)
			{
				x=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-Width/2;
			}
			
			int y = mousePos.Y-Height/4;
			if (y<GetMinY())
				y=GetMinY();
			if (y>System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-Height/2)
			{
				y=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-Height/2;
			}
			
			GDI32.SelectObject(memDC,bmp);			
			// Stretches the half-size source area to the full form size, which gives the 2x zoom.
			GDI32.StretchBlt(memDC,0,0,Width,Height,srcDC,x,y,Width/2,Height/2,SRCCOPY);
			
			MyImage = System.Drawing.Image.FromHbitmap(new System.IntPtr(bmp));				

			// Releases the desktop DC, deletes the memory DC and deletes the bitmap after every
			// capture.
			Cleanup(bmp,srcDC,memDC);
			
		}
		/// <summary>
		/// Gets the minimum X.
		/// </summary>
		private static int GetMinX()
		{
			// Starts at 0, so the result is never positive. If enumerating screens throws, the
			// value found so far is returned.
			int x = 0;
			try
			{
				Screen[] screens = Screen.AllScreens;
				foreach(Screen scr in screens)
				{
					if (scr.Bounds.Left<x)
						x=scr.Bounds.Left;
				}
			}
			catch(Exception)
			{
				
			}
			return x;
		}
		/// <summary>
		/// Gets the minimum Y.
		/// </summary>
		private static int GetMinY()
		{
			int y = 0;
			try
			{
				Screen[] screens = Screen.AllScreens;
				foreach(Screen scr in screens)
				{
					if (scr.Bounds.Top<y)
						y=scr.Bounds.Top;
				}
			}
			catch(Exception)
			{
				
			}
			return y;
		}

		private void Cleanup(int hBitmap,int hdcSrc,int hdcDest)
		{
			User32.ReleaseDC(User32.GetDesktopWindow(),hdcSrc);
			GDI32.DeleteDC(hdcDest);
			GDI32.DeleteObject(hBitmap);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		private void Fade()
		{
			// fadeIn means "currently shown", so the toggle fades out a visible window and fades
			// in a hidden one.
			if (fadeIn)
				FadeOut();
			else
				FadeIn();
		}

		private void FadeIn()
		{
			// Moves the window to the cursor before showing it and restarts the hook that hidden
			// windows stop.
			SetStartPoint();
			Visible=true;
			fadeIn=true;
			myHook.Start();
			timFade.Start();
		}
		private void FadeOut()
		{
			fadeIn=false;
			timFade.Start();
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timClose = new System.Windows.Forms.Timer(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.timFade = new System.Windows.Forms.Timer(this.components);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 250;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timClose
			// 
			this.timClose.Enabled = true;
			this.timClose.Interval = 200;
			this.timClose.Tick += new System.EventHandler(this.timClose_Tick);
			// 
			// timFade
			// 
			this.timFade.Interval = 10;
			this.timFade.Tick += new System.EventHandler(this.timFade_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(200, 150);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.Opacity = 0.8;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ZalvatorZoom";
			this.TopMost = true;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);

		}
		#endregion

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{

			Application.Run(new MainForm());
		}


		private void MainForm_Load(object sender, System.EventArgs e)
		{
		}

		private void MainForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Stores the press point in client coordinates for right-drag resizing.
			clientMouseX=e.X;clientMouseY=e.Y;
		}

		private void MainForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button==MouseButtons.Right)
			{
				Cursor=System.Windows.Forms.Cursors.SizeAll;
				// Grows or shrinks the form by the mouse movement since the last event, then makes
				// the current point the new reference.
				Width+=e.X-clientMouseX;Height+=e.Y-clientMouseY;				
				clientMouseX = e.X;clientMouseY = e.Y;
			}
		}

		private void MainForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A left click turns following back on, which also snaps the window to the cursor.
			if (e.Button==MouseButtons.Left)
				MouseFollow=true;
			else
				Cursor=System.Windows.Forms.Cursors.Default;
		}

		private void MainForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			if (MyImage!=null)
				graphics.DrawImage(MyImage,0,0);
			graphics.DrawRectangle(System.Drawing.Pens.Gray,0,0,Width-1,Height-1);
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			myHook.Stop();
		}

		private void myHook_OnMouseActivity(object sender, MouseEventArgs e)
		{	
			if (MouseFollow)
			{
				// Moves the window before the capture, so the capture uses the new size and
				// position.
				Location = newLocation(new Point(e.X,e.Y));
			}
			if (fadeIn)
			{
				this.TopMost=true;
			}
			mousePos = new Point(e.X,e.Y);
			CaptureScreen();
		}
		/// <summary>
		/// Restricts the movement
		/// </summary>
		private Point newLocation(Point pt)
		{
			int offsetX=5;int offsetY=5;
			Point newlocation = new Point(pt.X+offsetX,pt.Y+offsetY);			
			
			// A reversal is counted only when the direction flips, so a steady move in one
			// direction never triggers a fade-out.
			if (newlocation.X>Location.X&&!rechts)
			{
				dirChange++;				
				rechts=!rechts;
			}
			if (newlocation.X<Location.X&&rechts)
			{
				dirChange++;
				rechts=!rechts;				
			}
			if (dirChange>2)
				this.FadeOut();			
		
			if (pt.X<=GetMinX())
				newlocation.X=GetMinX()+offsetX;
			if (pt.Y<=GetMinY())
				newlocation.Y=GetMinY()+offsetY;
			// Near the right edge, the window is pinned to that edge. If the cursor is also near
			// the bottom, the window is placed to the left of the cursor so it does not cover it.
			// The exception is a cursor within 2 px of the right edge, where the window stays
			// pinned.
			if (pt.X+offsetX>System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-Width-offsetX)
			{
				if (pt.Y+offsetY>System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-Height-offsetY)
				{
					if (pt.X>System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-2)
					newlocation.X=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-Width-offsetX;
					else
						newlocation.X=pt.X-Width-offsetX;
				
				}
				else
				{
					newlocation.X=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-Width-offsetX;
				}
			}			
			if (pt.Y+offsetY>System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-Height-offsetY)
				newlocation.Y=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-Height-offsetY;
			return newlocation;
		}

		private void SetStartPoint()
		{
			System.Drawing.Point ptCurrent = new Point(0,0);
			Win32.GetCursorPos(ref ptCurrent);          
			Location = newLocation(ptCurrent);
			mousePos = ptCurrent;
		}

		private void timClose_Tick(object sender, System.EventArgs e)
		{
			// Gives the reversal count a 200 ms window.
			dirChange=0;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			CaptureScreen();
		}

		private void timFade_Tick(object sender, System.EventArgs e)
		{
			if (fadeIn)
				Opacity+=0.01;
			else
				Opacity-=0.01;
			// Steps of 0.01 every 10 ms take about 0.8 s from 0 to the 0.8 limit.
			if (Opacity>=maxOpacity)
				timFade.Stop();
			if (Opacity<=0.0)
			{
				timFade.Stop();
				Visible=false;			
				myHook.Stop();
			}
		}
		
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch (m.Msg) 
			{
				// Detect hotkey. 
				case 0x312: 
					// The wParam of WM_HOTKEY (0x312) is the hotkey id: 100 toggles fading and 101
					// toggles following.
					switch ((int)m.WParam) 
					{ 
						case 100: 
						{
							Fade();
							break; 
						}
						case 101: 
						{
							MouseFollow=!MouseFollow;
							break; 
						}

					}
					break;
			}
			base.WndProc (ref m);
		}

		private bool MouseFollow
		{
			get{return mouseFollow;}
			set
			{
				// Snaps the window to the cursor before following turns on, so it doesn't jump on
				// the next hook event.
				if (value)
					SetStartPoint();
				mouseFollow=value;
			}
		}

		private Image MyImage
		{
			get{return myImage;}
			set
			{
				myImage=value;
				// Refresh paints synchronously, so the image is drawn before it is disposed.
				// Afterwards, Paint finds null and draws only the border.
				this.Refresh();
				myImage.Dispose();
				myImage=null;				
			}
		}
	}
}
