/*
 * A ScriptableObject base that carries a string identifier, which can be set only through
 * Initialize, either directly or by copying it from another IGUIType.
 */
using System;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
    [Serializable]
    public abstract class AGUIType : ScriptableObject, IGUIType
    {
        [HideInInspector, SerializeField]
        private string identifier = "";
        
        /// <summary>
        /// Set only through Initialize.
        /// </summary>
        public string Identifier
        {
            get
            {
                return identifier;
            }
        }
        
        public void Initialize(IGUIType original)
        {
            // Only the identifier is copied from the original.
            this.identifier = original.Identifier;
        }
    
        public void Initialize(string identifier)
        {
            this.identifier = identifier;
        }
    }
}
