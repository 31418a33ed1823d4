/*
 * A custom control that draws a border, one line of text trimmed with an ellipsis, and an optional
 * 16-pixel image on the right. It skips all painting until it has a parent, whose font it uses.
 * When selected, the border is blue, or red with a second inner frame if Tag reads "1".
 */
using System.Drawing;
using System.Windows.Forms;

namespace PDFmdx
{
	public class BrimelorLabel :UserControl
	{
		private string text="";
		public string Text
		{
			get{return text;}
			set{text=value;}
		}
		private System.Drawing.Image image=null;
		public System.Drawing.Image Image
		{
			get{return image;}
			set{image=value;}
		}

		private bool selected=false;
		public bool Selected
		{
			get{return selected;}
			// Only Selected repaints at once; Text and Image changes show at the next paint.
			set{selected=value; this.Refresh();}
		}

		public BrimelorLabel()
		{
			this.ResizeRedraw=true;
			this.BorderStyle=BorderStyle.None;
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			if(this.Parent!=null)
			{
				Rectangle rect=this.ClientRectangle;
				// Shrinking by one keeps the right and bottom border lines inside the client area.
				rect.Width--;
				rect.Height--;
				Pen p=Pens.Black;
				if(selected)
				{
					if(this.Tag==null || this.Tag.ToString()!="1")
						p=Pens.Blue;
					else
						p=Pens.Red;
				}
				e.Graphics.DrawRectangle(p,rect);
				if(p==Pens.Red)
				{
					Rectangle rect2=rect;
					rect2.Inflate(-2,-2);
					e.Graphics.DrawRectangle(p,rect2);
				}

				// For a height of 24, marginY is 4, so the text area is inset 4 pixels on every
				// side.
				int marginY=(this.Height-16)/2;
				
				Rectangle rect3=new Rectangle(0,0,this.Width,this.Height);
				rect3.Inflate(-marginY,-marginY);
				
				Rectangle ricon=rect3;

				// Room is reserved for the icon only when an image is set.
				rect3.Width=rect3.Width-(marginY+(image==null?0:16));
				ricon.X=rect3.Right+marginY;
				ricon.Width=16;

				StringFormat fmt=new StringFormat();
				fmt.Alignment=StringAlignment.Near;
				fmt.LineAlignment=StringAlignment.Center;
				fmt.Trimming=StringTrimming.EllipsisCharacter;
				fmt.FormatFlags=StringFormatFlags.NoWrap;

				e.Graphics.DrawString(text,this.Parent.Font,System.Drawing.SystemBrushes.WindowText,(RectangleF)rect3,fmt);
				if(image!=null)
				{
					e.Graphics.DrawImage(image,ricon);
				}
			}
		}
	}
}
