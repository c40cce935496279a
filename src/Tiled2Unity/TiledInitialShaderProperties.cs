using System;
using UnityEngine;

namespace Tiled2Unity
{
    // These are custom properties that you may set within the Tiled map editor
    // TiledInitialShaderProperties scripts may be added to any tile that has custom properties defined.
    public class TiledInitialShaderProperties : MonoBehaviour
    {
        [Range(0.0f, 1.0f)]
        public float InitialOpacity = 1.0f;

        void Awake()
        {
            // Changes the material only when the opacity differs from 1 and the shader has _Color.
            MeshRenderer renderer = this.gameObject.GetComponent<MeshRenderer>();

            // Does this object have a shader color?
            if (this.InitialOpacity != 1.0f && renderer.material.HasProperty("_Color"))
            {
                // Using renderer.material gives this renderer its own material instance. The
                // colour is replaced with white at the given alpha.
                renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, this.InitialOpacity));
            }
        }
    }
}
