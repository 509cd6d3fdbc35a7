/*
 * Renders one target object through a disabled camera into a RenderTexture, and optionally copies
 * each render into a Texture2D for use as a UI image or item icon. Callers give a target (an
 * avatar, an enemy, a map point or an item) through Snapshot or SetTargetObject. SetTargetPosition
 * places the target under the camera, using a named camera-marker transform on it. Snapshot
 * renders at once and tears down, except the item overload, which keeps its target.
 * StartRenderStream either streams the render texture live or copies it for a few frames through
 * Update. Stop and Clear dispose of the target according to m_TargetType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GridEditor;

//Secondary Camera for Art Preview
//This uses a secondary camera shot to a RenderTexture to define an object in the 2D world. 
//This was used for Lootables, where a 3d object graphic like a player drop was used as an item icon.
public class OffscreenCamera : MonoBehaviour
{
    private class SnapShotRequest
    {

    }

    public enum TargetType
    {
        Normal, //Instantiate Item's prefab object, destroy it afterwards.
        MiniDiorama, //Pooled object, returned to the diorama objects afterwards instead of being destroyed.
    }

    /// <summary>
    /// A global switch: when set, StartRenderStream copies into a Texture2D instead of returning
    /// the live render texture.
    /// </summary>
    public static bool ForceSnapShot;
    List<SnapShotRequest> m_Requests = new List<SnapShotRequest>();


    Camera m_Camera;

    public Transform m_TargetTransform;
    public bool m_IsRendering = false;
    /// <summary>
    /// Counts down how many more frames Update renders; on reaching zero the copy texture is
    /// dropped and the target is stopped.
    /// </summary>
    public int m_RenderOneFrame = 0;

    [System.NonSerialized]
    public RenderTexture m_RenderTexture;
    [System.NonSerialized]
    public Texture2D m_Texture2D;
    [System.NonSerialized]
    public GameObject m_TargetObject;
    [System.NonSerialized]
    public bool m_InUse = false;
    GameObject m_ActiveMiniDiorama;
    TargetType m_TargetType;
    Colorful.Grayscale m_GreyScaleEffect;
    bool m_GreyScaleOn = false;
    int m_Width;
    int m_Height;
    /// <summary>
    /// Must be called before rendering; until then m_RenderTexture is null and Update does nothing.
    /// </summary>
    public void Init(int _w, int _h)
    {
        m_Width = _w;
        m_Height = _h;
        m_RenderTexture = new RenderTexture(m_Width, m_Height, 24);
    }
    /// <summary>
    /// Needs a Camera and a Colorful.Grayscale on the same object. The camera is disabled so it
    /// draws only when Render is called explicitly.
    /// </summary>
    void Awake()
    {
        m_Camera = GetComponent<Camera>();
        m_Camera.renderingPath = RenderingPath.DeferredShading;
        m_Camera.enabled = false;
        m_IsRendering = false;

        m_GreyScaleEffect = GetComponent<Colorful.Grayscale>();
        m_GreyScaleEffect.enabled = false;
        m_GreyScaleOn = false;
    }

    public bool test = false;
    void Update()
    {
        if ( m_IsRendering == false && m_RenderOneFrame == 0)
        {
            return;
        }

        if( m_RenderTexture == null )
        {
            return;
        }
        DoRender();
        // For example, with a value of 2 Update renders on two frames, and after the second one it
        // clears the texture and stops.
        if (m_RenderOneFrame > 0)
        {
            m_RenderOneFrame--;
            if (m_RenderOneFrame == 0)
            {
                m_Texture2D = null;
                Stop();
            }

        }
    }
    /// <summary>
    /// Renders once into m_RenderTexture and makes it the active target, so the optional copy reads
    /// this render; the previous active texture is restored at the end.
    /// </summary>
    public void DoRender( bool _greyScale = false)
    {
        m_Camera.targetTexture = m_RenderTexture;
        RenderTexture rt = RenderTexture.active;
        RenderTexture.active = m_Camera.targetTexture;

        // The effect component is toggled only when the requested state differs from the tracked
        // one.
        if (_greyScale != m_GreyScaleOn)
        {
            if (_greyScale == true)
            {
                m_GreyScaleOn = true;
                m_GreyScaleEffect.enabled = true;
            }
            else
            {
                m_GreyScaleOn = false;
                m_GreyScaleEffect.enabled = false;
            }
        }

        m_Camera.Render();


        // The copy happens only when a destination is set; it reads a rectangle the size of the
        // destination from the bottom-left, and Apply uploads it.
        if( m_Texture2D )
        { 
            m_Texture2D.ReadPixels(new Rect(0, 0, m_Texture2D.width, m_Texture2D.height), 0, 0);
            m_Texture2D.Apply();
        }

        RenderTexture.active = rt;
    }

    void SetRenderTexture(Texture2D _texture)
    {
        m_Texture2D = _texture;
    }
    RenderTexture GetRenderStream()
    {
        
        return m_RenderTexture;
    }
    void InstantiateTarget(FTK_itembase.ID _itemID)
    {
        m_TargetObject = FTKHub.Instance.CreateLootDisplayObject(_itemID).gameObject;
        m_TargetObject.SetActive(true);
        FTKHub.SetEncounterLayer(m_TargetObject);
    }
    /// <summary>
    /// Towns are built from their database render asset and other map points from their attached
    /// object; enemies and enemy camps also get the encounter layer and the intro combat animation.
    /// </summary>
    void InstantiateTarget(MiniHexInfo _poi, CharacterEventListener.DisplayLayer _layer)
    {
        if ( _poi is MiniHexTown)
        {
            MiniHexTown town = (MiniHexTown)_poi;
            m_TargetObject = Instantiate(town.GetTownDBEntry().m_RenderAsset);

        }
        else
        {
            m_TargetObject = Instantiate(_poi.m_AttachedObject);

            if ( _poi.m_MiniHexType == MiniHexInfo.MiniHexType.Enemy || _poi.m_MiniHexType == MiniHexInfo.MiniHexType.EnemyCamp)
            {
                CharacterEventListener avatarController = m_TargetObject.GetComponent<CharacterEventListener>();
                if( avatarController )
                {
                    avatarController.m_OffscreenCamera = this;
                

                    avatarController.SetDisplayLayer(CharacterEventListener.DisplayLayer.Encounter, 0);
                    avatarController.CombatTrigger(CharacterEventListener.CombatAnimTrigger.Intro);
                }
            }
        }

        // Any object hidden in the overworld is switched back on so it shows in the render.
        m_TargetObject.transform.parent = transform;
        HideInOverworld hideInOverworld = m_TargetObject.GetComponent<HideInOverworld>();
        if( hideInOverworld )
        {
            hideInOverworld.m_HideInOverworld.gameObject.SetActive(true);
        }
        FTKHub.SetEncounterLayer(m_TargetObject);
    }

    /// <summary>
    /// Goes through the clip's events in array order, firing each Foley event whose time has
    /// passed. It stops at the first future event and waits a frame. For events at 0.0 and 0.5, the
    /// first fires at once and the second fires once the elapsed time reaches 0.5.
    /// </summary>
    IEnumerator PlayIntoSoundCoroutine(AnimationClip _clip)
    {
        int n = 0; //the events are not sorted by time, so just use an index.
        float time = 0.0f;
        do
        {
            {
                bool done = false;
                while (done == false)
                {
                    if (n >= _clip.events.Length )
                    {
                        break; //no more events to examine.
                    }

                    AnimationEvent ev = _clip.events[n];
                    if (ev.time <= time)
                    {
                        if ( ev.functionName == "Foley")
                        {
                            AudioManager.Instance.AudioEvent(ev.stringParameter, null);
                        }
                        n++;
                        continue;
                    }
                    else
                    {
                        done = true;
                        break;
                    }
                }

            }
            time += Time.deltaTime;
            yield return null;
        } while (n < _clip.events.Length);
    }
    /// <summary>
    /// AlwaysAnimate keeps the copy's animator running even though no enabled camera sees it.
    /// </summary>
    void InstantiateTarget(CharacterEventListener _avatar, CharacterEventListener.DisplayLayer _layer, int _layerFlag, bool _isPoseState)
    {
        CharacterEventListener avatar = Instantiate(_avatar);
        avatar.m_Animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        avatar.SetVisible(true);
        m_TargetObject = avatar.gameObject;
        avatar.m_OffscreenCamera = this;

        // Enemy avatars are set up as overworld hexes and scaled evenly by their overworld scale
        // under this camera; others only refresh their weapon layer weight.
        if (avatar.m_EnemyID != FTK_enemyCombat.ID.None)
        {
            avatar.InitializeOverworldHex(avatar.m_EnemyID.ToString(), true);

            m_TargetObject.transform.parent = transform;
            m_TargetObject.transform.localScale = new Vector3(avatar.m_OverworldScale, avatar.m_OverworldScale, avatar.m_OverworldScale);
        }
        else
        {
            avatar.UpdateWeaponLayerWeight();
        }

        avatar.SetDisplayLayer(_layer, _layerFlag);

        avatar.m_UseLightProbe = false;
        avatar.m_UpdateOffscreen = true;
        // The light-probe and offscreen-update flags are pushed to the whole hierarchy by these
        // FTKUtil calls.
        FTKUtil.SetLightProbe(avatar.gameObject, avatar.m_UseLightProbe);
        FTKUtil.SetUpdateOffscreen(avatar.gameObject, avatar.m_UpdateOffscreen);

        //Forced Pose State
        if (_isPoseState && avatar.m_Animator)
        {
            AnimationClip clip = null;
            foreach (AnimationClip animClip in avatar.m_Animator.runtimeAnimatorController.animationClips)
            {
                if (animClip.name == "portrait")
                {
                    clip = animClip;
                }
            }

            if (clip)
            {
                avatar.m_Animator.Play("Portrait");
                clip.SampleAnimation(avatar.gameObject, 1.0f);
            }
        }
    }

    /// <summary>
    /// Looks for the camera marker in this order: _camName anywhere in the hierarchy, then
    /// _camName2, then the direct path CameraRoot/_camName. If none is found and the avatar is
    /// waiting to respawn, it uses CameraRoot/DeadCam. With no marker, the target goes 3 units in
    /// front of the camera.
    /// </summary>
    void SetTargetPosition(string _camName, string _camName2)
    {
        bool bSet = false;

        Transform targetCam = null;
        bool reparentRoot = true;
        //handle exceptions first
        if (string.IsNullOrEmpty(_camName) == false)
        {
            targetCam = FTKUtil.FindTransformRecursive(m_TargetObject.transform, _camName);

            if (targetCam == null)
            {
                if (string.IsNullOrEmpty(_camName2) == false)
                {
                    targetCam = FTKUtil.FindTransformRecursive(m_TargetObject.transform, _camName2);
                }

                if (targetCam == null)
                {
                    reparentRoot = false;
                    targetCam = m_TargetObject.transform.Find("CameraRoot/" + _camName);
                }
            }
        }

        if (targetCam == null)
        {
            CharacterEventListener avatar = m_TargetObject.GetComponent<CharacterEventListener>();
            if (avatar)
            {
                if (avatar)
                {
                    if (avatar.m_CharacterOverworld && avatar.m_CharacterOverworld.m_WaitForRespawn)
                    {
                        targetCam = m_TargetObject.transform.Find("CameraRoot/DeadCam");
                        reparentRoot = false;
                    }
                }
            }
        }

        if (targetCam)
        {
            if (reparentRoot)
            {
                // The marker is detached first; otherwise making the target its child would put
                // the target under its own descendant.
                targetCam.parent = null;

                // The target now hangs under the marker, and the marker sits at this camera's
                // origin, so the camera sees the target from the marker's pose. The new nesting is
                // why Clear may destroy the target's parent.
                m_TargetObject.transform.parent = targetCam;
                targetCam.transform.parent = transform;
                targetCam.localPosition = Vector3.zero;
                targetCam.localRotation = Quaternion.identity;
            }
            else
            {
                // The target is briefly made a child of the marker to measure its pose in marker
                // space. That pose is copied under this camera, and the marker goes back to its
                // first parent.
                Transform camParent = targetCam.transform.parent;
                targetCam.transform.parent = null;
                m_TargetObject.transform.parent = targetCam;
                Vector3 localPosition = m_TargetObject.transform.localPosition;
                Quaternion localRotation = m_TargetObject.transform.localRotation;
                Vector3 localScale = m_TargetObject.transform.localScale;

                m_TargetObject.transform.parent = transform;
                m_TargetObject.transform.localPosition = localPosition;
                m_TargetObject.transform.localRotation = localRotation;
                m_TargetObject.transform.localScale = localScale;
                targetCam.transform.parent = camParent;
            }

            bSet = true;
        }

        if (bSet == false)
        {

            Debug.Log("No camera transform found for " + m_TargetObject.name);
            m_TargetObject.transform.localPosition = Vector3.forward * 3.0f;
        }
    }
    void SnapshotInternal(Texture2D _texture)
    {
        SetRenderTexture(_texture);
        m_TargetType = TargetType.Normal;
    }
    /// <summary>
    /// The enemy's prefab is resolved, and its first CharacterEventListener in children becomes the
    /// avatar.
    /// </summary>
    public void Snapshot( FTK_enemyCombat _ec, Texture2D _texture, string _camName, string _camName2, CharacterEventListener.DisplayLayer _layer, int _layerFlag, bool _isPoseState)
    {
        GameObject prefab = FTKHub.Instance.GetEnemyPrefab(_ec.m_ID);

        Snapshot(prefab.GetComponentInChildren<CharacterEventListener>(), _texture, _camName, _camName2, _layer, _layerFlag, _isPoseState);
    }
    /// <summary>
    /// Both branches render at once and tear down the target. Only the pose branch passes
    /// _greyScale on; the other always renders in colour.
    /// </summary>
    public void Snapshot(CharacterEventListener _avatar, Texture2D _texture, string _camName, string _camName2, CharacterEventListener.DisplayLayer _layer, int _layerFlag, bool _isPoseState, bool _greyScale = false)
    {
        if (_isPoseState)
        {
            SetRenderTexture(_texture);
            InstantiateTarget(_avatar, _layer, _layerFlag, _isPoseState);
            SetTargetPosition(_camName, _camName2);
            m_TargetType = TargetType.Normal;
            DoRender(_greyScale);
            m_Texture2D = null;
            Stop();
        }
        else
        {
            SetRenderTexture(_texture);
            InstantiateTarget(_avatar, _layer, _layerFlag, _isPoseState);
            SetTargetPosition(_camName, _camName2);
            m_TargetType = TargetType.Normal;
            DoRender(false);
            m_Texture2D = null;
            Stop();
        }
    }


    /// <summary>
    /// Weapons with a bow string build its mesh before rendering. This overload does not call Stop,
    /// so the target stays until Clear or Stop.
    /// </summary>
    public void Snapshot(FTK_itembase.ID _itemID, Texture2D _texture)
    {
        SetRenderTexture(_texture);
        InstantiateTarget(_itemID);
        FTK_itembase itembase = FTK_itembase.GetItemBase(_itemID);
        if (itembase.m_ObjectType == FTK_itembase.ObjectType.weapon)
        {
            Weapon weapon = m_TargetObject.GetComponentInChildren<Weapon>();
            if (weapon && weapon.m_BowStringRenderer)
            {
                weapon.m_BowStringRenderer.GenMeshSnapShot();
            }
        }
        m_TargetObject.transform.parent = m_TargetTransform;
        m_TargetObject.transform.localPosition = Vector3.zero;
        m_TargetObject.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        m_TargetType = TargetType.Normal;
        DoRender();
        m_Texture2D = null;

    }

    /// <summary>
    /// Returns what the caller should show: the copied Texture2D in snapshot mode, or the live
    /// render texture while streaming.
    /// </summary>
    public Texture StartRenderStream(RawImage _ri)
    {
        if (ForceSnapShot)
        {
            if (_ri.texture == null)
            {
                // The cast applies to the width before the multiply; for example a width of 100.6
                // with m_OffscreenAA 2 gives 200 pixels.
                _ri.texture = new Texture2D((int)_ri.rectTransform.rect.width * FTKHub.Instance.m_OffscreenAA, (int)_ri.rectTransform.rect.height * FTKHub.Instance.m_OffscreenAA, TextureFormat.ARGB32, true, false);
                _ri.texture.wrapMode = TextureWrapMode.Clamp;
            }

            SnapshotInternal((Texture2D)_ri.texture);
            DoRender();
            // One render happens now and two more in Update, after which the target is cleared.
            m_RenderOneFrame = 2;
            return _ri.texture; //This is the texture we are now Render to through the camera.
        }
        else
        {
            // Streaming keeps Update rendering on every frame until Stop is called.
            m_IsRendering = true;
            RenderTexture rs = GetRenderStream();
            DoRender();
            return rs;
        }
    }

    IEnumerator SnapShotOneFrame(Texture2D _texture)
    {
        yield return null;
        SnapshotInternal(_texture);
    }


    /// <summary>
    /// Places a target without rendering; rendering comes later through StartRenderStream or
    /// DoRender.
    /// </summary>
    public void SetTargetObject(MiniHexInfo _poi, string _camName, CharacterEventListener.DisplayLayer _displayLayer)
    {
        InstantiateTarget(_poi, _displayLayer);
        SetTargetPosition(_camName, null);

        m_TargetType = TargetType.Normal;
    }
    public void SetTargetObject(CharacterEventListener _avatar, string _camName, CharacterEventListener.DisplayLayer _displayLayer, int _layerFlag, bool _IsPortrait)
    {
        InstantiateTarget(_avatar, _displayLayer, _layerFlag, _IsPortrait);
        SetTargetPosition(_camName, null);

        m_TargetType = TargetType.Normal;
    }

    public void SetTargetObject(FTK_itembase.ID _lootItem)
    {
        InstantiateTarget(_lootItem);
        m_TargetObject.transform.parent = m_TargetTransform;
        m_TargetObject.transform.localPosition = Vector3.zero;
        m_TargetObject.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        
        m_TargetType = TargetType.Normal;
    }
    public void StopStream()
    {
        Stop();
    }

    /// <summary>
    /// Normal targets are deactivated and destroyed. If SetTargetPosition nested the target under a
    /// marker, that parent is destroyed with it. MiniDiorama targets are moved back under the
    /// diorama pool and deactivated.
    /// </summary>
    public void Clear()
    {
        if (m_TargetObject)
        {
            if (m_TargetType == TargetType.Normal)
            {
                m_TargetObject.SetActive(false);
                GameObject deleteTarget = m_TargetObject;
                if (m_TargetObject.transform.parent != null && m_TargetObject.transform.parent != m_TargetTransform && m_TargetObject.transform.parent != transform)
                {
                    deleteTarget = m_TargetObject.transform.parent.gameObject;
                }

                Destroy(deleteTarget);
            }
            else if (m_TargetType == TargetType.MiniDiorama)
            {
                m_TargetObject.transform.parent = FTKHub.Instance.m_DioramaObjects.transform;
                m_TargetObject.SetActive(false);
            }
        }


        m_TargetObject = null;
    }

    /// <summary>
    /// Leaves m_RenderOneFrame unchanged; only the target and the streaming flag are reset.
    /// </summary>
    public void Stop()
    {
        Clear();
        m_IsRendering = false;
    }
}
