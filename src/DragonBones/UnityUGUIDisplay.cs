/*
 * Draws an externally supplied mesh through a uGUI CanvasRenderer rather than geometry the Graphic
 * builds itself. OnPopulateMesh leaves the vertex data empty, and sharedMesh is pushed to the
 * canvas renderer during the PreRender rebuild and again every frame in Update. The texture
 * property feeds mainTexture and marks the material dirty whenever it changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DragonBones
{
    [DisallowMultipleComponent]
    [ExecuteInEditMode]
    [RequireComponent(typeof(CanvasRenderer), typeof(RectTransform))]
    public class UnityUGUIDisplay : MaskableGraphic
    {
        [HideInInspector]
        public Mesh sharedMesh;

        private Texture _texture;

        public UnityUGUIDisplay()
        {
        }

        public override Texture mainTexture
        {
            get
            {
                // Falls back to the material's texture until a texture has been assigned.
                return _texture == null ? material.mainTexture : _texture;
            }
        }

        public Texture texture
        {
            get
            {
                return _texture;
            }
            set
            {
                if (_texture == value)
                    return;
                _texture = value;
                SetMaterialDirty();
            }
        }

        //当画布有绘制动作时，都会为这个端重新绘制
        override protected void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
        //这个方法的目的是绕过画布渲染
        public override void Rebuild(CanvasUpdate update)
        {
            base.Rebuild(update);
            if (canvasRenderer.cull)
                return;
            if (update == CanvasUpdate.PreRender)
            {
                canvasRenderer.SetMesh(sharedMesh);
            }
        }

        void Update()
        {
            canvasRenderer.SetMesh(sharedMesh);
        }
    }
}
