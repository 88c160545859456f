/*
 * A serializable asset that holds a Rows or Columns choice; because it builds on AGUIType, it also
 * carries an identifier.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
    public class GUILayoutOrientation : ALVITIA.Apex.ColdGUI.AGUIType
    {   
        [HideInInspector, SerializeField]
        private ALVITIA.Apex.ColdGUI.GUILayoutOrientation.LayoutOrientation value;
        
        public ALVITIA.Apex.ColdGUI.GUILayoutOrientation.LayoutOrientation Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// In GUILayoutTile, Rows fills left to right and wraps downward, and Columns fills top to
        /// bottom and wraps rightward.
        /// </summary>
        public enum LayoutOrientation
        {
            Rows,
            Columns
        }
    }
}
