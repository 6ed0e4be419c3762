/*
 * Turns the touches of one finger into per-move drag offsets inside a screen rectangle; the owner
 * feeds each touch to Drag and reads deltaPosition. Position is only stored and exposed, and Drag
 * never changes it.
 */
using UnityEngine;

namespace Paladin.GUI
{
    /// <summary>
    /// This class also will use to handle multi gui draggable,
    /// </summary>
    public class GUIDraggableHandler
	{
        Vector2 m_Position;
        Vector2 m_DragStart;
		Vector2	m_deltaPosition;
        bool m_Dragging;
        Rect m_draggingRect;
        /// <summary>
        /// The finger being tracked; -1 means the next touch seen is adopted.
        /// </summary>
        int m_lastFingerId;
		
		public GUIDraggableHandler(Vector2 position, Rect draggingRect)
        {
            m_Position = position;
			m_draggingRect = draggingRect;
            m_lastFingerId = -1;
        }

		public bool Dragging
        {
            get { return m_Dragging; }
        }
		
		public Vector2  Position {
            get { return m_Position; }
            set {
                m_Position = value;
            }
        }

        public Vector2  deltaPosition {
            get { return m_deltaPosition; }
            set
            {
                m_deltaPosition = value;
            }
        }

        int FingerId
        {
            get { return m_lastFingerId; }
            set { m_lastFingerId = value; }
        }

        /// <summary>
        /// <para>API:</para>
        /// Put this code in your update function..
		/// This function will integrates all the draggable moves together..
        /// </summary>
        public void Drag(Touch touch) 
        {
            if (m_lastFingerId == -1)
                m_lastFingerId = touch.fingerId;

            Debug.Log("touch.phase=" + touch.phase);
            // Touches from any other finger are ignored while one is tracked.
            if (m_lastFingerId == touch.fingerId) 
            {
                if (touch.phase == TouchPhase.Began) 
                {
                    m_DragStart = touch.position;
                } 
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || !m_draggingRect.Contains(touch.position)) 
                {
                    m_Dragging = false;
                    m_lastFingerId = -1;
                    m_deltaPosition = Vector2.zero;
                } 
                else if (touch.phase == TouchPhase.Moved) 
                {
                    Debug.Log("touch.position=" + touch.position);
                    // The offset runs from the previous move, not from Began: (100,100) to
                    // (110,95) gives (10,-5), and the next move is measured from (110,95).
                    m_deltaPosition = touch.position - m_DragStart;
                    m_Dragging = true;
                    Debug.Log("Inside m_draggingRect, m_deltaPosition = " + m_deltaPosition);
                    m_DragStart = touch.position;
                    Debug.Log("m_DragStart=" + m_DragStart);
                } 
                else 
                {
                    // A stationary touch reports no movement.
                    m_deltaPosition = Vector2.zero;
                }
            }
        }		
	}
}
