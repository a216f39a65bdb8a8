/*
 * Couples a 3D projection camera with the element whose mouse wheel events it listens to. Camera
 * is a plain stored reference, while EventSource moves the wheel subscription from one element to
 * another. Assigning EventSource first detaches the handler from the previous element and then
 * attaches it to the new one. At most one element feeds the tracker, and setting null just
 * detaches.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Media3D;

namespace SoltaRia.GALRILOR.Presentation.Helpers
{
public class CameraTracker
    {
        public ProjectionCamera Camera
        {
            get { return m_camera; }
            set { m_camera = value; }
        }

        public FrameworkElement EventSource
        {
            get { return m_eventSource; }
            set
            {
                // Detaching first stops the replaced element from still calling the handler.
                // Removal works with a newly built delegate because delegates over the same method
                // and target compare equal.
                if (m_eventSource != null)
                {
                     m_eventSource.MouseWheel -= new System.Windows.Input.MouseWheelEventHandler(this.m_eventSource_MouseWheel);
                }

                m_eventSource = value;

                if (m_eventSource != null)
                {
                    m_eventSource.MouseWheel +=new System.Windows.Input.MouseWheelEventHandler(this.m_eventSource_MouseWheel);
                }
            }
        }

		/// <summary>
		/// Converts degrees to radians: 90 gives 90 / 180 * π = π/2.
		/// </summary>
		static double DegToRad(double deg)
		{
			return deg / 180.0 * System.Math.PI;
		}

       
        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
          
         
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
          
        }

       
        public void m_eventSource_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
         
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
         
        }

        private void Pan(System.Windows.Point currentPosition2D)
        {
          
        }

        private void Rotate(System.Windows.Point currentPosition2D)
        {
           
        }

        private void SetCursor(System.Windows.Input.Cursor cursor)
        {
         
        }

        private void Zoom(System.Windows.Point currentPosition2D)
        {
           
        }

        private FrameworkElement m_eventSource;
        private ProjectionCamera m_camera;
        private System.Windows.Point m_previousPosition2D;

       
    }
}
