/*
 * A dialog that adds a recipient string to DialogBase; it builds no labels and generates no label
 * data.
 */
using UnityEngine;
using Paladin.Util;

namespace Paladin.GUI
{
    public class DialogMessage : DialogBase
    {
        /// <summary>
        /// Recipient set by setTo and read by getTo; nothing else here uses it.
        /// </summary>
        public string _messageTo;
		
		public DialogMessage()
		{

		}

        public void setTo(string to)
        {
            if (Debug.isDebugBuild)
                Debug.Log("DialogBase.setTo = " + to);

            _messageTo = to;
        }

        public string getTo()
        {
            return _messageTo;
        }

        protected override void calcLabelPosition(Transform transform)
        {

        }

        protected override string[][] generateInfoData(string[] data)
        {
            return null;
        }
    }
}
