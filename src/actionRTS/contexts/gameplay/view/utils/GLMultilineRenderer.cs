using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
    /// <summary>
    /// BE CAREFUL WHEN MODIFY THIS CLASS!
    /// 
    /// This is used for rendering the support line for Tie unit technology in Gameplay.
    /// Probably this is the object that is causing higher FPS deterioration,
    /// so the usage of this class must be used with caution and in case it is needed.
    /// 
    /// Do not try to modify and reuse this object (at least if not necessary).
    /// There might be limitations with the material that are supported in the Unity version/GPU that this game is currently using.
    /// If this class is not working in the target build, remind to check the material and sender references for camera (category MVC).
    /// </summary>
    public class GLMultilineRenderer : MonoBehaviour
    {
        // To show in the Inspector
        public Color lineColor = new Color(1f, 0f, 0f);
        /// <summary>
        /// Points are in this object's local space, because drawing applies
        /// transform.localToWorldMatrix. Lines are only ever added here; this class never removes
        /// them.
        /// </summary>
        public List<Line> lines = new List<Line>();

        public struct Line
        {
            public Vector3 Start;
            public Vector3 End;
        }

        /// <summary>
        /// One material is shared by all instances. It is created lazily on the first render and is
        /// not saved with the scene.
        /// </summary>
        static Material lineMaterial;
        static void CreateLineMaterial()
        {
            if (!lineMaterial)
            {
                // Unity has a built-in shader that is useful for drawing
                // simple colored things.
                var shader = Shader.Find("Hidden/Internal-Colored");
                lineMaterial = new Material(shader);
                // HideAndDontSave keeps the material out of the scene and the hierarchy. Scene
                // unloads do not destroy it.
                lineMaterial.hideFlags = HideFlags.HideAndDontSave;
                // Turn on alpha blending
                lineMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                // Standard alpha blending, so the alpha of lineColor controls transparency.
                lineMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                // Turn backface culling off
                lineMaterial.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
                // Turn off depth writes
                lineMaterial.SetInt("_ZWrite", 0);
            }
        }


        /// <summary>
        /// Adds a line to be drawn.
        /// </summary>
        public void AddLine(Vector3 start, Vector3 end)
        {
            lines.Add(new Line { Start = start, End = end });
        }

        /// <summary>
        /// OnRenderObject is called after camera has rendered the scene.
        /// </summary>
        public void OnRenderObject()
        {
            // Only cameras tagged MainCamera draw the lines. OnRenderObject runs once per camera,
            // so without this check other cameras would draw them too.
            if (Camera.current.tag != "MainCamera")
            {
                return;
            }
            // The material must exist before SetPass, so this call cannot be moved below it.
            CreateLineMaterial();
            // set the current material
            lineMaterial.SetPass(0);

            // Push and Pop must stay paired. If they did not, the matrix multiplied in here would
            // leak into later GL drawing.
            GL.PushMatrix();
            // Set transformation matrix for drawing to
            // match our transform
            GL.MultMatrix(transform.localToWorldMatrix);

            // Draw lines
            GL.Begin(GL.LINES);
            for (int i = 0; i < lines.Count; ++i)
            {
                Line line = lines[i];
                // Every line uses the same colour, taken from lineColor at draw time.
                GL.Color(lineColor);
                GL.Vertex3(line.Start.x, line.Start.y, line.Start.z);
                GL.Vertex3(line.End.x, line.End.y, line.End.z);
            }
            GL.End();
            GL.PopMatrix();
        }
    }
}
