using System;
using System.Linq;
using UnityEngine;

namespace Tiled2Unity
{
    // Behaviour MonoBehaviours are added by Tiled2Unity for information
    // They cannot still be in the scene after the prefab was imported
    public class ImportBehaviour : MonoBehaviour
    {
        public string ImportName;

        /// <summary>
        /// Logs an error every frame while present, so a leftover import object cannot go
        /// unnoticed.
        /// </summary>
        void Update()
        {
            var error = String.Format("ImportBehaviour {0} left in scene after importing. Check if import was successful and remove this object from scene {1}",
                        ImportName, gameObject.name);
            Debug.LogError(error);
        }
    }
}
