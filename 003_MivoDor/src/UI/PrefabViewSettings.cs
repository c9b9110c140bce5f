/*
 * Spawns prefabs, a camera and an optional background away from the rest of the scene so the
 * camera can render them into a render texture for display. PrefabViewSettings bundles the camera,
 * prefab and background setting groups, creates one shared parent transform on first use and pools
 * released render textures by their template. PrefabViewPrefabSettings hands out numbered spawn
 * slots so instances spawned at the same time get different positions, and it frees a slot when
 * its instance is destroyed. The camera and background are placed at an offset from a target
 * transform and parented under the shared parent; SetCameraPosition and SetBackgroundPosition move
 * them again when the target moves.
 */
using System;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Behaviours;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.UI
{

    /// <summary>
    /// Settings for prefab views.
    /// </summary>
    public class PrefabViewBackgroundSettings : BaseData
    {

        [ORKEditorHelp("Background Prefab", "Select the prefab that will be used as background.", "")]
        public AssetSource<GameObject> prefab = new AssetSource<GameObject>();

        /// <summary>
        /// Passed with the target to localSpace.GetOffsetPosition, which turns it into the world
        /// position of the background.
        /// </summary>
        [ORKEditorHelp("Background Offset", "The offset of the background prefab to the spawned prefab.", "")]
        [ORKEditorLayout("prefab", null, elseCheckGroup = true)]
        public Vector3 offset = new Vector3(0f, 0f, 0f);

        public LocalSpace localSpace = new LocalSpace();

        [ORKEditorHelp("Rotation", "The rotation the background prefab will be spawned with.", "")]
        [ORKEditorLayout(endCheckGroup = true)]
        public Vector3 rotation = Vector3.zero;


        public PrefabViewBackgroundSettings()
        {
        }

        public override void SetData(DataObject data)
        {
            base.SetData(data);
            this.prefab.Upgrade(data, "prefab");
            this.localSpace.Upgrade(data);
        }

        /// <summary>
        /// Creates the background.
        /// </summary>
        public GameObject CreateBackground(Transform target)
        {
            // AssetSource converts implicitly to GameObject here; a null result means no
            // background prefab is set, and the method then returns null.
            GameObject backgroundPrefab = this.prefab;
            if(backgroundPrefab != null)
            {
                GameObject prefabInstance = UnityWrapper.Instantiate(backgroundPrefab);
                prefabInstance.transform.position = this.localSpace.GetOffsetPosition(target, this.offset);
                prefabInstance.transform.rotation = Quaternion.Euler(this.rotation);

                // Parenting happens after position and rotation are set, and Unity's SetParent
                // keeps the world position by default, so the placement is preserved.
                prefabInstance.transform.SetParent(ORK.GUI.Settings.prefabView.Parent);

                // Layer settings are read from the shared prefab settings, so the background is
                // put on the same view layer as the spawned prefabs.
                prefabInstance.layer = ORK.GUI.Settings.prefabView.prefab.viewLayer;
                if(ORK.GUI.Settings.prefabView.prefab.setChildLayers)
                {
                    // GetComponentsInChildren also returns the root's own Transform, so the loop
                    // sets the root layer a second time along with every child.
                    var transforms = prefabInstance.GetComponentsInChildren<Transform>();
                    for(int i = 0; i < transforms.Length; i++)
                    {
                        transforms[i].gameObject.layer = ORK.GUI.Settings.prefabView.prefab.viewLayer;
                    }
                }

                return prefabInstance;
            }
            return null;
        }

        /// <summary>
        /// Sets the background position.
        /// </summary>
        public void SetBackgroundPosition(GameObject prefabInstance, Transform target)
        {
            // Only the position follows the target; the rotation set at creation stays unchanged.
            prefabInstance.transform.position = this.localSpace.GetOffsetPosition(target, this.offset);
        }
    }


    /// <summary>
    /// Settings for prefab views.
    /// </summary>
    public class PrefabViewPrefabSettings : BaseData
    {

        /// <summary>
        /// By default prefabs spawn at -1000 on every axis, away from the origin.
        /// </summary>
        [ORKEditorHelp("Spawn Position", "The position used for spawning prefabs.", "")]
        public Vector3 position = new Vector3(-1000f, -1000f, -1000f);

        /// <summary>
        /// Each spawn slot shifts the position by this vector; with the defaults, slot 2 lands at
        /// (-1000, -1020, -1000).
        /// </summary>
        [ORKEditorHelp("Spawn Offset", "The offset between spawned prefabs.", "")]
        public Vector3 offset = new Vector3(0f, -10f, 0f);

        [ORKEditorHelp("View Layer", "Select the layer the prefabs will be spawned on.\nMake sure the camera prefab is able to render this layer.", "")]
        [ORKEditorInfo(isLayerField = true)]
        public int viewLayer = 0;

        [ORKEditorHelp("Set Child Layers", "Set the layers of child objects of the spawned prefab.\nThis is e.g. needed if the renderer is on one of the prefab's child objects.", "")]
        public bool setChildLayers = true;

        [ORKEditorHelp("Disable Colliders", "Disable colliders on spawned prefabs.", "")]
        public bool disableColliders = false;

        [ORKEditorHelp("Set Rigidbodies Kinematic", "Set rigidbodies on spawned prefabs to kinematic.", "")]
        public bool rigidbodiesKinematic = false;

        /// <summary>
        /// Entry i is true while an instance occupies slot i; freed slots are reused before the
        /// list grows.
        /// </summary>
        private List<bool> spawnList = new List<bool>();


        public PrefabViewPrefabSettings()
        {
        }

        /// <summary>
        /// Gets the free position.
        /// </summary>
        private int GetFreePosition()
        {
            // Returns the first free slot and marks it taken, or appends a new taken slot.
            // Example: [true,false,true] returns 1 and becomes all true; the next call appends and
            // returns 3.
            for(int i = 0; i < this.spawnList.Count; i++)
            {
                if(!this.spawnList[i])
                {
                    this.spawnList[i] = true;
                    return i;
                }
            }
            this.spawnList.Add(true);
            return this.spawnList.Count - 1;
        }

        /// <summary>
        /// Creates an instance of the prefab.
        /// </summary>
        public GameObject CreatePrefabInstance(GameObject prefab, Vector3 rotation, ref int spawnIndex)
        {
            if(prefab != null)
            {
                // -1 means the caller holds no slot yet; a slot that is passed in is used as it is
                // and is not marked taken here.
                if(spawnIndex == -1)
                {
                    spawnIndex = this.GetFreePosition();
                }
                // Position is position + offset * spawnIndex, so every slot gets its own place in
                // the scene.
                GameObject prefabInstance = UnityWrapper.Instantiate(
                    prefab, this.position + this.offset * spawnIndex, Quaternion.Euler(rotation));

                prefabInstance.transform.SetParent(ORK.GUI.Settings.prefabView.Parent);

                if(prefabInstance != null)
                {
                    this.SetPrefabInstanceComponents(prefabInstance);
                    return prefabInstance;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the prefab instances components.
        /// </summary>
        public void SetPrefabInstanceComponents(GameObject prefabInstance)
        {
            if(prefabInstance != null)
            {
                // PlaceOnGround components are switched off on every instance, whatever the other
                // settings are.
                ComponentHelper.EnableComponentsInChildren<PlaceOnGround>(prefabInstance, false);
                if(this.disableColliders)
                {
                    // 3D colliders and Collider2D components are handled by separate calls, so
                    // both kinds are disabled.
                    ComponentHelper.EnableCollidersInChildren(prefabInstance, false);
                    ComponentHelper.EnableComponentsInChildren<Collider2D>(prefabInstance, false);
                }
                if(this.rigidbodiesKinematic)
                {
                    // Both 3D and 2D rigidbodies in the hierarchy are made kinematic.
                    var rigidbodies = prefabInstance.GetComponentsInChildren<Rigidbody>();
                    if(rigidbodies != null)
                    {
                        for(int i = 0; i < rigidbodies.Length; i++)
                        {
                            rigidbodies[i].isKinematic = true;
                        }
                    }
                    var rigidbodies2d = prefabInstance.GetComponentsInChildren<Rigidbody2D>();
                    if(rigidbodies2d != null)
                    {
                        for(int i = 0; i < rigidbodies2d.Length; i++)
                        {
                            rigidbodies2d[i].isKinematic = true;
                        }
                    }
                }
                // The view layer is set on the root and, with setChildLayers, on every child, so a
                // renderer on a child is also on the layer the camera is meant to render.
                prefabInstance.layer = this.viewLayer;
                if(this.setChildLayers)
                {
                    var transforms = prefabInstance.GetComponentsInChildren<Transform>();
                    for(int i = 0; i < transforms.Length; i++)
                    {
                        transforms[i].gameObject.layer = this.viewLayer;
                    }
                }
            }
        }

        /// <summary>
        /// Destroy the prefab instance.
        /// </summary>
        public void DestroyPrefabInstance(GameObject prefabInstance, int spawnIndex)
        {
            // DestroyImmediate removes the object at once rather than at the end of the frame. The
            // slot is freed only when the index is inside the list, so -1 or an out-of-range index
            // just skips that step.
            UnityEngine.Object.DestroyImmediate(prefabInstance);
            if(spawnIndex >= 0 && spawnIndex < this.spawnList.Count)
            {
                this.spawnList[spawnIndex] = false;
            }
        }
    }


    /// <summary>
    /// Settings for prefab views.
    /// </summary>
    public class PrefabViewSettings : BaseData
    {

        [ORKEditorInfo(labelText = "Camera Settings")]
        public PrefabViewCameraSettings camera = new PrefabViewCameraSettings();

        [ORKEditorInfo(separator = true, labelText = "Prefab Settings")]
        public PrefabViewPrefabSettings prefab = new PrefabViewPrefabSettings();

        [ORKEditorInfo(separator = true, labelText = "Background Settings")]
        public PrefabViewBackgroundSettings background = new PrefabViewBackgroundSettings();

        /// <summary>
        /// Created lazily by the Parent property.
        /// </summary>
        private Transform parent = null;

        /// <summary>
        /// Maps a template render texture to released copies of it that wait to be reused.
        /// </summary>
        private Dictionary<RenderTexture, Queue<RenderTexture>> renderTextures = new Dictionary<RenderTexture, Queue<RenderTexture>>();


        public PrefabViewSettings()
        {
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        public Transform Parent
        {
            get
            {
                // Unity's overloaded == also treats a destroyed object as null, so the parent is
                // created again if it was destroyed.
                if(this.parent == null)
                {
                    this.parent = (new GameObject("_PrefabView")).transform;
                    // Parented under the ORK core GameObject.
                    this.parent.SetParent(ORK.Core.GameObject.transform);
                }
                return this.parent;
            }
        }

        /// <summary>
        /// Gets the render texture.
        /// </summary>
        public RenderTexture GetRenderTexture(
            RenderTexture texture)
        {
            // Gives a pooled copy for this template, or null when none is queued; CreateTexture
            // then builds a new copy.
            if(texture != null && this.renderTextures.ContainsKey(texture))
            {
                if(this.renderTextures[texture].Count > 0)
                {
                    return this.renderTextures[texture].Dequeue();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the render texture.
        /// </summary>
        public void ReturnRenderTexture(RenderTexture texture, RenderTexture instance)
        {
            if(texture != null && instance != null)
            {
                // The copy is released before it waits in the pool, which frees its hardware
                // resources.
                instance.Release();

                if(!this.renderTextures.ContainsKey(texture))
                {
                    // The queue for a template is created on its first return.
                    this.renderTextures.Add(texture, new Queue<RenderTexture>());
                }

                this.renderTextures[texture].Enqueue(instance);
            }
        }
    }


    /// <summary>
    /// Settings for prefab views.
    /// </summary>
    public class PrefabViewCameraSettings : BaseData
    {

        /// <summary>
        /// CreateTexture copies this texture when the pool for it is empty.
        /// </summary>
        [ORKEditorHelp("Render Texture", "Select the render texture that will be used for viewing prefabs.\n" +
            "A copy of the render texture will be created when the texture is being used.\n" +
            "Requires a 'Render Texture' to be used.", "")]
        public RenderTexture renderTexture;

        [ORKEditorHelp("Camera Prefab", "Select the prefab (with a camera) that will be used for showing prefabs.", "")]
        public AssetSource<GameObject> prefab = new AssetSource<GameObject>();

        [ORKEditorHelp("Camera Offset", "The offset of the camera to the spawned prefab.", "")]
        public Vector3 offset = new Vector3(0f, 0f, 2f);

        public LocalSpace localSpace = new LocalSpace();

        [ORKEditorHelp("Look At Prefab", "The camera looks at the spawned prefab.", "")]
        public bool lookAt = true;

        /// <summary>
        /// Used when CreateCamera receives a null ownChild.
        /// </summary>
        [ORKEditorHelp("Child Object", "The camera targets a child object of the prefab.", "")]
        [ORKEditorInfo(expandWidth = true)]
        [ORKEditorLayout("lookAt", true, endCheckGroup = true)]
        public string childName = "";

        public PrefabViewCameraSettings()
        {
        }

        public override void SetData(DataObject data)
        {
            base.SetData(data);
            this.prefab.Upgrade(data, "prefab");
            this.localSpace.Upgrade(data);
        }

        /// <summary>
        /// Creates the camera.
        /// </summary>
        public GameObject CreateCamera(Transform target, RenderTexture texture, string ownChild)
        {
            GameObject cameraPrefab = this.prefab;
            if(cameraPrefab != null)
            {
                // A non-null ownChild takes the place of childName; the result of GetChild
                // replaces target, so the offset and LookAt both use it.
                target = TransformHelper.GetChild(ownChild ?? this.childName, target);

                GameObject prefabInstance = UnityWrapper.Instantiate(cameraPrefab);
                prefabInstance.transform.position = this.localSpace.GetOffsetPosition(target, this.offset);
                prefabInstance.transform.SetParent(ORK.GUI.Settings.prefabView.Parent);

                if(this.lookAt)
                {
                    // The camera is aimed after it is positioned, so the look direction matches
                    // the offset position.
                    prefabInstance.transform.LookAt(target);
                }

                Camera camera = prefabInstance.GetComponent<Camera>();
                if(camera != null)
                {
                    // Without a Camera component the instance is still returned, but no target
                    // texture is assigned.
                    camera.targetTexture = texture;
                }

                return prefabInstance;
            }
            return null;
        }

        /// <summary>
        /// Sets the camera position.
        /// </summary>
        public void SetCameraPosition(GameObject prefabInstance, Transform target)
        {
            prefabInstance.transform.position = this.localSpace.GetOffsetPosition(target, this.offset);
        }

        /// <summary>
        /// Creates the texture.
        /// </summary>
        public RenderTexture CreateTexture()
        {
            // Tries the pool first; a new copy of the template is built only when no copy is
            // queued. Pass copies back through ReturnRenderTexture so they can be reused.
            RenderTexture texture = ORK.GUI.Settings.prefabView.GetRenderTexture(this.renderTexture);
            if(texture == null)
            {
                texture = new RenderTexture(this.renderTexture);
            }
            return texture;
        }
    }
}
