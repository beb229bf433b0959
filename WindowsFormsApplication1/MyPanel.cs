/*
 * Serves as the drawer's drawing surface. While the mouse button is held, each move paints a
 * segment from the previous pointer position and records the new point. Releasing the button sends
 * all recorded points as one "draw" message over the client shared with Form1. The static pen is
 * also used by Form1's painting thread for guessers, and nothing is drawn or recorded unless
 * Form1.isDrawer is set.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Net.Sockets;
namespace WindowsFormsApplication1
{
    public class MyPanel : Panel
    {
        public static Pen pen;
        private Graphics g;
        private ArrayList points;
        /// <summary>
        /// Point.Empty marks that there is no earlier position, so a real pointer at (0,0) also
        /// counts as unset.
        /// </summary>
        public static Point last_point = Point.Empty;
        public static System.Net.Sockets.UdpClient client;
        public string pen_color = "blue";
        bool mouse_down = false;
        public MyPanel()
        {
            g = this.CreateGraphics();
            // The initializer for pen_color runs before the constructor body, so the pen is blue;
            // the pen is static, so each new panel replaces it.
            pen = new Pen(Color.FromName(pen_color));
            g.Clip.MakeInfinite();
            g.Dispose();
            points = new ArrayList();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouse_down = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mouse_down = false;
            if (Form1.isDrawer) {
                string message = "draw";
                for (int i = 0; i < points.Count; i++) {
                    Point a = (Point)points[i];
                    message = message + "x" + a.X + "y" + a.Y;
                }
                // The format is "draw", then "x<X>y<Y>" for each point, then a closing "x"; points
                // (3,4) and (5,6) give "drawx3y4x5y6x". The closing x lets Form1's parser finish
                // the last Y value.
                message += "x";
                // Clearing here limits each message to the points of one press-and-release.
                points.Clear();
                byte[] b = Encoding.ASCII.GetBytes(message);
                if (client!=null) client.Send(b, b.Length);
            
            }
            
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (Form1.isDrawer) {
                if (last_point.Equals(Point.Empty))
                    last_point = new Point(e.X, e.Y);

                if (mouse_down)
                {
                    Graphics g = Graphics.FromHwnd(this.Handle);

                    try
                    {
                        Point cur_point = new Point(e.X, e.Y);
                        g.DrawLine(pen, cur_point, last_point);
                        System.Console.WriteLine(cur_point + "  last  " + last_point);
                        points.Add(cur_point);  
                    }
                    finally
                    {
                        if (g != null)
                            g.Dispose();
                    }
                }

                // Updated on every move, with the button down or not, so a stroke's first segment
                // runs from the last position seen before the press.
                last_point = new Point(e.X, e.Y);
            }
        }
    }
}
