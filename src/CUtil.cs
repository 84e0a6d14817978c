/*
 * Static helpers for a Unity game built on NGUI: cloning and loading prefabs, searching and
 * editing transform hierarchies, layer-mask bit math, NGUI tween setup, screen and device
 * orientation, texture building, and shop, ability-label, locale and time formatting. The vector
 * and color getters write into shared static structs and return them by value. GetStringBuilder
 * hands out one shared StringBuilder after clearing it, and GetString and GetAbillityMaskFormat
 * both reuse it, so a caller must finish with the builder before either of them runs. Money checks
 * read the player's balances from CFileManger.mcd_userInfo, and ability labels pass formats built
 * from bit masks to CLocalizeManager.
 */
using UnityEngine;

using System.Text;
using System.Collections.Generic;

public class CUtil
{
    #region clone

    /// <summary>
    /// Instantiates the prefab's GameObject at the given world position and rotation and returns
    /// the copy's transform, or null when the cast to GameObject yields nothing.
    /// </summary>
    public static Transform Clone(Transform prefab, Vector3 pos, Quaternion rot)
    {
        GameObject go = Object.Instantiate(prefab.gameObject, pos, rot) as GameObject;
        if(go == null)
        {
            return null;
        }

        return go.transform;
    }

    /// <summary>
    /// Clones at the world origin with identity rotation; prefab must not be null, since its
    /// gameObject is read.
    /// </summary>
    public static Transform Clone(Transform prefab)
    {
        return Clone(prefab, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// A null prefab returns null before Instantiate is called; the copy is placed at the origin
    /// with identity rotation.
    /// </summary>
    public static GameObject Clone(GameObject prefab)
    {
        if(prefab == null)
        {
            return null;
        }

        GameObject go = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        if(go == null)
        {
            return null;
        }

        return go;
    }

    #endregion

    /// <summary>
    /// 캐싱해둔 변수를 이용해 Vector2를 반환합니다
    /// </summary>
    private static Vector2 _vec2 = Vector2.zero;
    /// <summary>
    /// 캐싱해둔 변수를 이용해 Vector3를 반환합니다
    /// </summary>
    private static Vector3 _vec3 = Vector3.zero;
    /// <summary>
    /// 캐싱해둔 변수를 이용해 Vector4를 반환합니다
    /// </summary>
    private static Vector4 _vec4 = Vector4.zero;
    /// <summary>
    /// 캐싱해둔 변수를 이용해 Color를 반환합니다
    /// </summary>
    private static Color _color = Color.black;
    /// <summary>
    /// 캐싱해둔 변수를 이용해 Color32를 반환합니다
    /// </summary>
    private static Color32 _color32 = new Color32();

	
	 /// <summary>
    /// 캐싱해둔 변수를 이용해 StringBuilder를 반환합니다
    /// </summary>
    private static StringBuilder _sb = new StringBuilder();


    /// <summary>
    /// Vector2
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public static Vector2 GetVector2(float x, float y)
    {
        // Vector2 is a struct, so the caller receives a copy of the cached field; later calls
        // overwrite the field but not results already returned.
        _vec2.x = x;
        _vec2.y = y;
        return _vec2;
    }

    /// <summary>
    /// Vector3
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <returns></returns>
    public static Vector3 GetVector3(float x, float y, float z)
    {
        _vec3.x = x;
        _vec3.y = y;
        _vec3.z = z;
        return _vec3;
    }

    /// <summary>
    /// Vector4
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <param name="w"></param>
    /// <returns></returns>
    public static Vector4 GetVector4(float x, float y, float z, float w)
    {
        _vec4.x = x;
        _vec4.y = y;
        _vec4.z = z;
        _vec4.w = w;
        return _vec4;
    }

    /// <summary>
    /// Color
    /// </summary>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    /// <param name="a"></param>
    /// <returns></returns>
    public static Color GetColor(float r, float g, float b, float a)
    {
        _color.r = r;
        _color.g = g;
        _color.b = b;
        _color.a = a;
        return _color;
    }

    /// <summary>
    /// Color32
    /// </summary>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    /// <param name="a"></param>
    /// <returns></returns>
    public static Color32 GetColor(byte r, byte g, byte b, byte a)
    {
        // This byte overload shares its name with the float color getter and is chosen by argument
        // types; its channels run 0–255 instead of 0–1.
        _color32.r = r;
        _color32.g = g;
        _color32.b = b;
        _color32.a = a;
        return _color32;
    }

    /// <summary>
    /// StringBuilder
    /// </summary>
    /// <returns></returns>
    public static StringBuilder GetStringBuilder()
    {
        // Recreates the builder if the field was ever set to null; every caller gets the same
        // instance.
        if(_sb == null)
        {
            _sb = new StringBuilder();
        }

        // Setting Length to 0 empties the shared builder, so text that an earlier caller appended
        // but has not yet turned into a string is lost.
        _sb.Length = 0;
        return _sb;
    }

    /// <summary>
    /// 문자를 합칩니다
    /// </summary>
    /// <param name="args"> 합칠 문자열 </param>
    /// <returns></returns>
    public static string GetString(params string[] args)
    {
        // Taking the shared builder clears it. For example, GetString("a", "b", "c") appends in
        // order and returns "abc".
        _sb = GetStringBuilder();

        foreach(string str in args)
        {
            _sb.Append(str);
        }

        return _sb.ToString();
    }

    #region functions

    public static Texture2D CreateColorTexture(int width, int height, Color color)
    {
        // RGB24 has no alpha channel, so color.a is not kept; the texture is created without
        // mipmaps.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        if(tex != null)
        {
            // Clamp repeats the edge pixels when UVs fall outside 0–1, instead of tiling the
            // texture.
            tex.wrapMode = TextureWrapMode.Clamp;

            for(int i = 0; i < tex.width; i++)
            {
                for(int j = 0; j < tex.height; j++)
                {
                    tex.SetPixel(i, j, color);
                }
            }

            // SetPixel changes only the CPU copy; Apply uploads the pixels so rendering uses them.
            tex.Apply();

            return tex;
        }

        return null;
    }

    /// <summary>
    /// 객체의 필드를 클리어 합니다
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="inst"></param>
    public static void DestroyFields<T>(T inst)
    {
        // Uses the static type T, not the runtime type of inst, so fields declared only on a
        // derived class are left alone.
        System.Type t = typeof(T);
        if(t == null)
        {
            return;
        }

        // Public instance fields and public static fields are both set to null; clearing a static
        // field affects every instance of T, not just inst.
        System.Reflection.FieldInfo[] infos = t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static);
        foreach(System.Reflection.FieldInfo info in infos)
        {
            info.SetValue(inst, null);
        }
    }

    /// <summary>
    /// 하위 Roto 검사
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="tag"></param>
    /// <returns></returns>
    public static Transform FindWithTag(Transform parent, string tag)
    {
        // Checks direct children only, in child order, and returns the first with the tag; parent
        // itself and grandchildren are never tested.
        foreach(Transform k in parent)
        {
            if(k.CompareTag(tag))
            {
                return k;
            }
        }

        return null;
    }

    /// <summary>
    /// 전체 검색
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="tag"></param>
    /// <returns></returns>
    public static Transform FindRecursiveWithTag(Transform parent, string tag)
    {
        // Depth-first search: tests the starting transform first, then searches each child's whole
        // subtree before moving to the next sibling.
        if(parent.CompareTag(tag))
        {
            return parent;
        }

        foreach(Transform k in parent)
        {
            Transform result = FindRecursiveWithTag(k, tag);
            if(result != null)
            {
                return result;
            }
        }

        return null;
    }

    /// <summary>
    /// 하위 객체의 컴포넌트를 찾습니다
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public static T FindComponentInChildren<T>(GameObject go) where T : Component
    {
        // GetComponentsInChildren with no argument includes go itself and skips inactive children,
        // so this returns the first T on go or on its active descendants.
        T[] comArray = go.GetComponentsInChildren<T>();

        foreach(T comp in comArray)
        {
            if(comp is T)
            {
                return comp;
            }
        }

        return null;
    }

    /// <summary>
    /// 컴포넌트를 찾습니다, add가 true일 경우 해당 객체에 컴포넌트가 추가되어 생성 됩니다
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <param name="add"></param>
    public static T FindComponent<T>(GameObject go, bool add = true) where T : Component
    {
        // Returns the existing T on go; with add true (the default) a missing T is added, and with
        // add false the result can be null.
        T comp = go.GetComponent<T>();
        if(comp == null && add)
        {
            comp = go.AddComponent<T>();
        }

        return comp;
    }

    /// <summary>
    /// 배열 전체를 검색합니다
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="array"></param>
    /// <returns></returns>
    public static bool Find<T>(T target, T[] array) where T : Component
    {
        // Returns true at the first element equal to target; an empty array gives false.
        foreach(T k in array)
        {
            if(target == k)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 하위 및 전체 검색
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static Transform FindRecursive(Transform parent, string name)
    {
        // A null or empty name returns null before any search.
        if(string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Transform.Find checks direct children (or a slash-separated path) first; only then is
        // each child's subtree searched in order.
        Transform find = parent.Find(name);
        if(find != null)
        {
            return find;
        }

        foreach(Transform k in parent)
        {
            find = FindRecursive(k, name);
            if(find != null)
            {
                return find;
            }
        }

        return null;
    }

    /// <summary>
    /// 하위 객체를 찾습니다 ( 활성화 된것만 검색 )
    /// </summary>
    /// <param name="target"></param>
    /// <param name="name"></param>
    public static Transform FindActiveDownward(Transform target, string name)
    {
        if(target == null)
        {
            return null;
        }

        // An object whose own activeSelf is false ends the search down that branch, so its whole
        // subtree is skipped; the target itself can be the match.
        if(!target.gameObject.activeSelf)
        {
            return null;
        }

        if(string.Equals(target.name, name))
        {
            return target;
        }

        foreach(Transform trans in target)
        {
            Transform result = FindActiveDownward(trans, name);
            if(result != null)
            {
                return result;
            }
        }

        return null;
    }

    /// <summary>
    /// Collects every descendant whose name equals name. Returns null rather than an empty array
    /// when target is null or inactive.
    /// </summary>
    public static Transform[] FindActiveDownwards(Transform target, string name)
    {
        if(target == null)
        {
            return null;
        }

        if(!target.gameObject.activeSelf)
        {
            return null;
        }

        List<Transform> trans_arr = new List<Transform>();

        // Unlike FindActiveDownward, target's own name is never compared, only those of its
        // descendants.
        foreach(Transform trans in target)
        {
            // A child's name is tested before the recursive call. That call returns null for an
            // inactive child, so an inactive child can still be added, but its descendants are not
            // searched.
            if(string.Equals(trans.name, name))
            {
                trans_arr.Add(trans);
            }

            Transform[] result = FindActiveDownwards(trans, name);
            if(result != null)
            {
                trans_arr.AddRange(result);
            }
        }

        return trans_arr.ToArray();
    }

    /// <summary>
    /// Collider 활성화 관리, 하위 포함
    /// </summary>
    /// <param name="target"></param>
    /// <param name="enabled"></param>
    public static void SetEnableColliderDownward(Transform target, bool enabled)
    {
        if(target == null)
        {
            return;
        }

        // 스스로!
        if(target.GetComponent<Collider>() != null)
        {
            target.GetComponent<Collider>().enabled = enabled;
        }

        // 하위도 체크
        foreach(Transform k in target)
        {
            SetEnableColliderDownward(k, enabled);
        }
    }

    /// <summary>
    /// mask 내부에 layer 가 존재하는지 확인
    /// </summary>
    /// <param name="mask"></param>
    /// <param name="layer"></param>
    /// <returns></returns>
    public static bool HasLayer(int mask, int layer)
    {
        // Example: layer 5 gives bit 1 << 5 = 32, so the result is true when mask & 32 is nonzero;
        // layers run 0–31 for an int mask.
        return HasBit(mask, 1 << layer);
    }

    /// <summary>
    /// mask 에 layer 을 추가
    /// </summary>
    /// <param name="mask"></param>
    /// <param name="layer"></param>
    /// <returns></returns>
    public static int AddLayer(int mask, int layer)
    {
        return AddBit(mask, 1 << layer);
    }

    /// <summary>
    /// mask 내부에 bit 이 존재하는지 확인
    /// result != 0
    /// </summary>
    /// <param name="mask"></param>
    /// <param name="bit"></param>
    /// <returns></returns>
    public static bool HasBit(int mask, int bit)
    {
        // True if any bit of bit is set in mask: mask 6 with bit 12 gives 4, so true.
        var result = mask & bit;
        return !(0 == result);
    }

    /// <summary>
    /// True only when every bit of bit is set: mask 6 with bit 12 gives 4, which is not 12, so
    /// false. With bit 0 the result is always true.
    /// </summary>
    public static bool HasBitExact(int mask, int bit)
    {
        var result = mask & bit;
        return bit == result;
    }

    /// <summary>
    /// mask 에 bit 을 추가합니다
    /// </summary>
    /// <param name="mask"></param>
    /// <param name="bit"></param>
    /// <returns></returns>
    public static int AddBit(int mask, int bit)
    {
        return mask | bit;
    }

    /// <summary>
    /// mask 에 bit 을 제거합니다
    /// </summary>
    /// <param name="mask"></param>
    /// <param name="bit"></param>
    /// <returns></returns>
    public static int SubBit(int mask, int bit)
    {
        // Clears the given bits: mask 7 with bit 2 gives 7 & ~2 = 5.
        return mask & ~bit;
    }

    /// <summary>
    /// Layer 를 Mask 로 변경
    /// </summary>
    /// <param name="layer"></param>
    /// <returns></returns>
    public static int LayerToMask(int layer)
    {
        return 1 << layer;
    }

    /// <summary>
    /// Tag 를 Mask 로 변경
    /// </summary>
    /// <param name="tag"></param>
    /// <returns></returns>
    public static int TagToMask(string tag)
    {
        // The string is looked up as a layer name. NameToLayer returns -1 when no layer has that
        // name, and that case maps to a mask of 0.
        int layer = LayerMask.NameToLayer(tag);

        if(layer < 0)
        {
            return 0;
        }

        return 1 << layer;
    }

    public static GameObject LoadPrefab(string fullName)
    {
        // Resources.Load takes a path under a Resources folder without the extension; a missing
        // asset and an asset that is not a GameObject both give null.
        GameObject prefab = Resources.Load(fullName) as GameObject;
        if(prefab == null)
        {
            return null;
        }

        return prefab;
    }

    public static GameObject LoadInstantiate(string fullName)
    {
        // Returns null for an empty path or a missing prefab; otherwise the loaded prefab is
        // instantiated at the origin through Clone.
        if(string.IsNullOrEmpty(fullName))
        {
            return null;
        }

        GameObject prefab = LoadPrefab(fullName);
        if(prefab == null)
        {
            return null;
        }

        return Clone(prefab);
    }

    /// <summary>
    /// 하위 객체의 레이어 변경
    /// </summary>
    /// <param name="go"></param>
    /// <param name="layer"></param>
    public static void SetLayerChildAll(GameObject go, int layer)
    {
        // Sets go's layer, then recurses into every child from last to first, so the whole
        // hierarchy ends up on the same layer.
        go.layer = layer;

        int child_count = go.transform.childCount;
        if(child_count <= 0)
        {
            return;
        }

        for(int i = child_count - 1; i >= 0; i--)
        {
            GameObject child_go = go.transform.GetChild(i).gameObject;

            SetLayerChildAll(child_go, layer);
            child_go.gameObject.layer = layer;
        }
    }

    public static void DestroyChildAll(Transform parentTrans)
    {
        // Object.Destroy takes effect after the current update, so the children still exist until
        // then; walking backwards keeps each GetChild index valid.
        int trans_count = parentTrans.childCount;

        for(int i = trans_count - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(parentTrans.GetChild(i).gameObject);
        }
    }

    #region Tween

    /// <summary>
    /// 위치 이동 ( 기본 )
    /// </summary>
    public static void TweenPositionEX(GameObject go, Vector3 startPos, Vector3 endPos, UITweener.Method method, UITweener.Style style,
        float duration = 0.5f, float deley = 0.0f, EventDelegate.Callback onfinished = null)
    {
        // The start position is written before Begin so the tween runs from startPos rather than
        // from wherever the object was; delay, easing method and style are then set on the tween
        // Begin returns.
        go.transform.localPosition = startPos;

        TweenPosition tween = TweenPosition.Begin(go, duration, endPos);
        tween.delay = deley;
        tween.method = method;
        tween.style = style;
        tween.SetOnFinished(onfinished);

    }

    /// 스케일 조정      
    public static void TweenScaleEX(GameObject go, Vector3 startScale, Vector3 endScale, UITweener.Method method, UITweener.Style style = UITweener.Style.Once,
        float duration = 0.5f, float deley = 0.0f, EventDelegate.Callback onfinished = null)
    {
        // Same pattern as TweenPositionEX with local scale; here style defaults to Once.
        go.transform.localScale = startScale;

        TweenScale tween = TweenScale.Begin(go, duration, endScale);
        tween.delay = deley;
        tween.method = method;
        tween.style = style;
        tween.SetOnFinished(onfinished);
    }

    public static void TweenRotationEX(GameObject go, Quaternion startQuat, Quaternion endQuat, UITweener.Method method, UITweener.Style style,
        float duration = 0.5f, float deley = 0.0f, AnimationCurve curve = null, EventDelegate.Callback onfinished = null)
    {
        // Sets the local start rotation in the same way and also assigns the animation curve
        // passed in.
        go.transform.localRotation = startQuat;

        TweenRotation tween = TweenRotation.Begin(go, duration, endQuat);
        tween.delay = deley;
        tween.method = method;
        tween.style = style;
        tween.animationCurve = curve;
        tween.SetOnFinished(onfinished);
    }

    public static void TweenColorEX(GameObject go, Color startcolor, Color endcolor, UITweener.Method method, UITweener.Style style,
        float duration = 0.5f, float deley = 0.0f, EventDelegate.Callback onfinished = null)
    {
        // Color is not written to the object first; instead from and to are set on the tween after
        // Begin.
        TweenColor tween = TweenColor.Begin(go, duration, endcolor);
        tween.from = startcolor;
        tween.to = endcolor;
        tween.method = method;
        tween.style = style;
        tween.delay = deley;
        tween.SetOnFinished(onfinished);
    }

    public static void TweenAlphaEX(GameObject go, float startalpha, float endalpha, UITweener.Method method, UITweener.Style style,
        float duration = 0.5f, float deley = 0.0f, EventDelegate.Callback onfinished = null)
    {
        // Same pattern as TweenColorEX, using alpha values for from and to.
        TweenAlpha tween = TweenAlpha.Begin(go, duration, endalpha);
        tween.from = startalpha;
        tween.to = endalpha;
        tween.method = method;
        tween.style = style;
        tween.delay = deley;
        tween.SetOnFinished(onfinished);
    }

    public static void TweenStop<T>(GameObject go) where T : UITweener
    {
        // Resets every T tween on go and samples each at factor 0 so the object shows that tween's
        // start value. Each tween is then disabled so it stops updating.
        var tweens = go.GetComponents<T>();

        if(tweens != null)
        {
            for(int i = tweens.Length - 1; i >= 0; --i)
            {
                var tween = tweens[i];

                if(tween != null)
                {
                    tween.ResetToBeginning();
                    tween.Sample(0.0f, false);
                    tween.enabled = false;
                }
            }
        }
    }

    #endregion

    #region Transform
    /// <summary>
    /// The shorter overloads fill missing arguments with zero position, identity rotation and unit
    /// scale.
    /// </summary>
    public static void TransformIdentity(Transform parent, Transform trans)
    {
        TransformIdentity(parent, trans, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    public static void TransformIdentity(Transform parent, Transform trans, Vector3 position)
    {
        TransformIdentity(parent, trans, position, Quaternion.identity, Vector3.one);
    }

    public static void TransformIdentity(Transform parent, Transform trans, Vector3 position, Quaternion rotate)
    {
        TransformIdentity(parent, trans, position, rotate, Vector3.one);
    }

    public static void TransformIdentity(Transform parent, Transform trans, Vector3 position, Quaternion rotate, Vector3 scale)
    {
        // Assigning parent keeps the world position, so it comes first; the following local values
        // are then measured in the new parent's space and replace it.
        trans.parent = parent;
        trans.localPosition = position;
        trans.localRotation = rotate;
        trans.localScale = scale;
    }
    #endregion

    #region Orientation
    // 스크린 방향 ( 현재 )
    public static bool IsOrientation(emOrientation type)
    {
        return (GetOrientationType() == type);
    }

    public static int GetOrientationIndex()
    {
        return (int)GetOrientationType();
    }

    public static emOrientation GetOrientationType()
    {
        if(IsPortraitView())
        {
            return emOrientation.PortraitView;
        }
        else if(IsLandscapView())
        {
            return emOrientation.LandscapView;
        }

        // Any Screen.orientation that is neither portrait nor landscape, such as AutoRotation or
        // Unknown, falls back to PortraitView.
        return emOrientation.PortraitView;
    }

    public static bool IsLandscapView()
    {
        ScreenOrientation so = Screen.orientation;
        return IsLandscapeView(so);
    }

    public static bool IsPortraitView()
    {
        ScreenOrientation so = Screen.orientation;
        return IsPortrait(so);
    }

    public static bool IsLandscapeView(ScreenOrientation orientation)
    {
        return ((orientation == ScreenOrientation.Landscape) || (orientation == ScreenOrientation.LandscapeRight) || (orientation == ScreenOrientation.LandscapeLeft));
    }

    public static bool IsPortrait(ScreenOrientation orientation)
    {
        return ((orientation == ScreenOrientation.Portrait) || (orientation == ScreenOrientation.PortraitUpsideDown));
    }

    // 디바이스 방향 ( 최초 방향과 상관없이 체크 )
    public static emDeviceOrientation GetDeviceOrientationType()
    {
        // Reads COrientationManager.CurDeviceOrientation rather than Screen.orientation; FaceUp,
        // FaceDown and Unknown fall through to PortraitView.
        if(IsLandscapeDevice())
        {
            return emDeviceOrientation.LandscapeView;
        }
        else if(IsPortraitDevice())
        {
            return emDeviceOrientation.PortraitView;
        }

        return emDeviceOrientation.PortraitView;
    }

    public static bool IsLandscapeDevice()
    {
        return (COrientationManager.CurDeviceOrientation == DeviceOrientation.LandscapeLeft || COrientationManager.CurDeviceOrientation == DeviceOrientation.LandscapeRight);
    }

    public static bool IsPortraitDevice()
    {
        return (COrientationManager.CurDeviceOrientation == DeviceOrientation.Portrait || COrientationManager.CurDeviceOrientation == DeviceOrientation.PortraitUpsideDown);
    }
    #endregion
	#endregion

	
	/// <summary>
    /// 텍스쳐를 자릅니다
    /// </summary>
    /// <param name="sourceTex"></param>
    /// <returns></returns>
    public static Texture2D GetResizeThumbnail(Texture2D sourceTex)
    {
        // A square texture is returned as is: the same instance, not a copy.
        if(Mathf.Approximately(sourceTex.width, sourceTex.height))
        {
            return sourceTex;
        }

        int resWidth = sourceTex.width;
        int resHeight = sourceTex.height;

        // Center crop to a square: for a 400x300 source, resize is 300, startPointWidth = 200 -
        // 150 = 50 and startPointHeight = 0, so columns 50–349 and every row are kept.
        int resize = Mathf.Min(resWidth, resHeight);

        int startPointWidth = (int)((resWidth * 0.5f) - (resize * 0.5f));
        int startPointHeight = (int)((resHeight * 0.5f) - (resize * 0.5f));


        Texture2D tex = new Texture2D(resize, resize, TextureFormat.RGB24, false);

        Color[] pixels = new Color[resize * resize];

        for(int y = startPointHeight; y < tex.height + startPointHeight; y++)
        {
            for(int x = startPointWidth; x < tex.width + startPointWidth; x++)
            {
                // Pixel coordinates become 0–1 UVs by dividing by the size minus one; for example,
                // x = 50 in a 400-wide source gives 50/399. Pow with exponent 1 leaves the
                // fraction unchanged.
                float xFrac = x * 1.0f / (resWidth - 1);
                float yFrac = y * 1.0f / (resHeight - 1);

                float pointX = Mathf.Pow(xFrac, 1.0f);
                float pointY = Mathf.Pow(yFrac, 1.0f);

                // The destination index subtracts the start offsets, so the crop fills the new
                // texture row by row from index 0.
                pixels[(y - startPointHeight) * tex.width + (x - startPointWidth)] = sourceTex.GetPixelBilinear(pointX, pointY);
            }
        }

        // SetPixels writes the whole square at once, and Apply uploads it.
        tex.SetPixels(pixels);
        tex.Apply();

        return tex;
    }
    #region Reward Box

    /// <summary>
    /// Maps a box level to its sprite name prefix; levels other than Bronze, Silver and Gold give
    /// an empty string.
    /// </summary>
    public static string GetRewardBoxName(emBoxLevel level)
    {
        switch(level)
        {
        case emBoxLevel.Bronze:
            return ("i_bronze_box_");

        case emBoxLevel.Silver:
            return ("i_silver_box_");

        case emBoxLevel.Gold:
            return ("i_gold_box_");

        default:
            return string.Empty;
        }
    }

    public static string GetRewardBoxName(emBoxLevel level, int num)
    {
        // For example, Gold with num 3 gives "i_gold_box_3".
        return (GetRewardBoxName(level) + num);
    }

    #endregion

    #region Money

    /// <summary>
    /// Only Gold and Ruby have sprites; any other type, including None, returns null.
    /// </summary>
    public static string GetMoneySpriteName(emMoneyType moneyType)
    {
        if(moneyType == emMoneyType.Gold)
        {
            return "i_gold_01";
        }
        else if(moneyType == emMoneyType.Ruby)
        {
            return "i_ruby_01";
        }

        return null;
    }

    /// <summary>
    /// Gold wins when both amounts are positive; when neither is positive, the type is None.
    /// </summary>
    public static emMoneyType GetMoneyType(int gold, int ruby)
    {
        if(gold > 0)
        {
            return emMoneyType.Gold;
        }
        else if(ruby > 0)
        {
            return emMoneyType.Ruby;
        }

        return emMoneyType.None;
    }

    public static int GetMoneyAmount(int gold, int ruby)
    {
        return gold + ruby;
    }

    public static bool IsSale(int sale)
    {
        return sale > 0;
    }

    public static int GetSalePercent(int amount, int sale)
    {
        // sale is the discounted price, not a percentage: amount 200 and sale 150 give (200 - 150)
        // / 200 * 100 = 25. The int cast truncates, so 33.3 becomes 33.
        float f0 = amount - sale;
        float f1 = f0 / amount * 100f;
        return (int)f1;
    }

    /// <summary>
    /// 코스튬 가격 사용 GOLD
    /// </summary>
    /// <param name="gold"></param>
    /// <returns></returns>
    private static bool IsCostGold(int gold)
    {
        // Checks against the player's gold balance in CFileManger.mcd_userInfo; a cost equal to
        // the balance still counts as affordable.
        return ((CFileManger.mcd_userInfo.lUser_gold - gold) >= 0);
    }

    /// <summary>
    /// 코스튬 가격 사용 RUBY
    /// </summary>
    /// <param name="ruby"></param>
    /// <returns></returns>
    private static bool IsCostRuby(int ruby)
    {
        return ((CFileManger.mcd_userInfo.lUser_ruby - ruby) >= 0);
    }

    /// <summary>
    /// 가격과 할인가 체크
    /// </summary>
    /// <param name="gold"></param>
    /// <param name="ruby"></param>
    /// <param name="sale"></param>
    /// <returns></returns>
    public static bool IsCostMoney(int gold, int ruby, int sale)
    {
        // The price is charged in the type that GetMoneyType picks, and a positive sale replaces
        // that price. The other currency costs 0, which passes whenever its balance is not
        // negative. Example: gold 100, ruby 0, sale 80 checks the gold balance against 80.
        var moneyType = GetMoneyType(gold, ruby);
        var costGold = (moneyType == emMoneyType.Gold) ? (sale > 0 ? sale : gold) : 0;
        var costRuby = (moneyType == emMoneyType.Ruby) ? (sale > 0 ? sale : ruby) : 0;

        return IsCostGold(costGold) && IsCostRuby(costRuby);
    }

    public static emMoneyType GetCostMoneyType(int gold, int ruby, int sale)
    {
        // Uses the same cost rules as IsCostMoney but reports which currency is short: gold is
        // checked first, and None means both balances cover the cost.
        var moneyType = GetMoneyType(gold, ruby);
        var costGold = (moneyType == emMoneyType.Gold) ? (sale > 0 ? sale : gold) : 0;
        var costRuby = (moneyType == emMoneyType.Ruby) ? (sale > 0 ? sale : ruby) : 0;

        if(IsCostGold(costGold) == false)
        {
            return emMoneyType.Gold;
        }

        if(IsCostRuby(costRuby) == false)
        {
            return emMoneyType.Ruby;
        }

        return emMoneyType.None;
    }

    #endregion

    #region Abillity

    public static void InitLabels(UILabel[] labels)
    {
        // SetAbillitys writes only as many labels as there are nonzero abilities, so the remaining
        // labels keep their old text unless cleared here.
        foreach(UILabel label in labels)
        {
            label.text = string.Empty;
        }
    }

    public static void SetAbillityLabels(UILabel[] labels, AbillityData[] abillitys)
    {
        // The three setters share SetAbillitys and differ only in the per-label method they pass
        // in.
        SetAbillitys(labels, abillitys, SetAbillityLabel);
    }

    public static void SetAbillityNames(UILabel[] labels, AbillityData[] abillitys)
    {
        SetAbillitys(labels, abillitys, SetAbillityName);
    }

    public static void SetAbillityScores(UILabel[] labels, AbillityData[] abillitys)
    {
        SetAbillitys(labels, abillitys, SetAbillityScore);
    }

    public static void SetAbillityLabel(UILabel label, AbillityData abillity)
    {
        // The mask format takes the localized name as {0} and the value as the next slot. For
        // example, mask 2 | 8 | 4 = 14 builds "{0} +{1}%", which shows text such as "Name +5%".
        CLocalizeManager.LocalizeLabel(label, abillity.keyname, string.Format(GetAbillityMaskFormat(abillity.mask), CLocalizeManager.GetLocalizeText(abillity.keyname), abillity.value));
    }

    public static void SetAbillityName(UILabel label, AbillityData abillity)
    {
        // A non-empty msg is passed to LocalizeLabel as the text; otherwise only the key is given.
        if(string.IsNullOrEmpty(abillity.msg) == true)
        {
            CLocalizeManager.LocalizeLabel(label, abillity.keyname);
        }
        else
        {
            CLocalizeManager.LocalizeLabel(label, abillity.keyname, abillity.msg);
        }

        label.color = GetAbillityFontColor(abillity.keyname);
    }

    public static void SetAbillityScore(UILabel label, AbillityData abillity)
    {
        // Shows the value only: mask 8 | 4 = 12 builds "+{0}%", so value 5 shows as "+5%".
        CLocalizeManager.LocalizeLabel(label, abillity.keyname, string.Format(GetAbillityMaskFormat(abillity.mask), abillity.value));

        label.color = GetAbillityFontColor(abillity.keyname);
    }

    private static Color GetAbillityFontColor(string keyname)
    {
        // This is the default color for keys not listed below; the Dress and Shop variants of each
        // key share one color.
        Color32 color32 = new Color32(98, 45, 0, 255);

        switch(keyname)
        {
        case "ID_CostumeDress_ManaProperties":
        case "ID_CostumeShop_ManaProperties":
            color32 = new Color32(0, 92, 186, 255);
            break;

        case "ID_CostumeDress_MoveProperties":
        case "ID_CostumeShop_MoveProperties":
            color32 = new Color32(0, 123, 26, 255);
            break;

        case "ID_CostumeDress_ColorChangeSkill":
        case "ID_CostumeShop_ColorChangeSkill":
            color32 = new Color32(115, 0, 157, 255);
            break;

        default:
            break;
        }

        return (Color)color32;
    }

    public static bool IsAbillitys(AbillityData[] abillitys)
    {
        // Returns true as soon as one element reports IsAbillity; an empty array gives false.
        foreach(AbillityData ab in abillitys)
        {
            if(ab.IsAbillity())
            {
                return true;
            }
        }

        return false;
    }

    private delegate void AbillityMethos(UILabel label, AbillityData abillity);
    /// <summary>
    /// Fills labels in order with the abilities whose value is nonzero; zero values do not use up a
    /// label. Once index passes the last label, the remaining abilities are skipped. Example:
    /// values 3, 0, 7 with two labels put 3 in label 0 and 7 in label 1. With a null func nothing
    /// is written and index does not advance.
    /// </summary>
    private static void SetAbillitys(UILabel[] labels, AbillityData[] abillitys, AbillityMethos func)
    {
        int index = 0;

        foreach(AbillityData ab in abillitys)
        {
            if(ab.value == 0F)
            {
                continue;
            }

            if(CRule.OutOfRange(index, labels))
            {
                continue;
            }

            if(func != null)
            {
                func(labels[index++], ab);
            }
        }
    }

    /// <summary>
    /// Builds a string.Format pattern from mask bits. Bit 2 adds a leading "{0} " slot, 8 adds "+"
    /// and 16 adds "-". Then comes the value slot, followed by "%" for bit 4 and "x" for bit 32.
    /// The value slot is {1} when bit 2 is set and {0} otherwise.
    /// </summary>
    private static string GetAbillityMaskFormat(int mask)
    {
        // This uses the shared builder; the pattern is converted to a string before returning, so
        // later use of the builder cannot change it.
        StringBuilder sb = GetStringBuilder();
        if(sb == null)
        {
            return string.Empty;
        }

        int index = 0;

        if(HasBitExact(mask, 2))
        {
            sb.Append("{" + index + "} "); index++;
        }

        if(HasBitExact(mask, 8))
        {
            sb.Append("+");
        }

        if(HasBitExact(mask, 16))
        {
            sb.Append("-");
        }

        sb.Append("{" + index + "}");

        if(HasBitExact(mask, 4))
        {
            sb.Append("%");
        }

        if(HasBitExact(mask, 32))
        {
            sb.Append("x");
        }

        return sb.ToString();
    }

    #endregion



	#region LOCAL

    /// <summary>
    /// 로컬화 인덱스 얻기
    /// </summary>
    /// <param name="localCode"></param>
    /// <returns></returns>
    public static int GetLocalIndex(string localCode)
    {
        // Compares the upper-cased code with each emLocationInfo member name, so "ko" matches KO,
        // and returns that member's int value; when nothing matches, the result is 0.
        var enumElements = (System.Enum.GetValues(typeof(emLocationInfo)) as emLocationInfo[]);

        if(CRule.IsNullOrEmpty(enumElements))
        {
            return 0;
        }

        foreach(emLocationInfo item in enumElements)
        {
            if(string.Equals(localCode.ToUpper(), item.ToString()))
            {
                return (int)item;
            }
        }

        return 0;
    }

    public static string GetLocalCode(int nIndex)
    {
        string language;
        // Any value not listed falls back to "EN".
        switch((emLocationInfo)nIndex)
        {
        case emLocationInfo.DE:
            language = "DE";
            break;
        case emLocationInfo.EN:
            language = "EN";
            break;
        case emLocationInfo.ES:
            language = "ES";
            break;
        case emLocationInfo.FR:
            language = "FR";
            break;
        case emLocationInfo.ID:
            language = "ID";
            break;
        case emLocationInfo.IT:
            language = "IT";
            break;
        case emLocationInfo.JA:
            language = "JA";
            break;
        case emLocationInfo.KO:
            language = "KO";
            break;
        case emLocationInfo.PT:
            language = "PT";
            break;
        case emLocationInfo.RU:
            language = "RU";
            break;
        case emLocationInfo.TH:
            language = "TH";
            break;
        case emLocationInfo.TR:
            language = "TR";
            break;
        case emLocationInfo.TW:
            language = "TW";
            break;
        case emLocationInfo.ZH:
            language = "ZH";
            break;
        default:
            language = "EN";
            break;
        }

        return language;
    }
    #endregion

	#region TimeSpan
    public static System.TimeSpan GetTimeSpan(int seconds)
    {
        // Splits seconds into hours, minutes and seconds: 3725 gives 1 hour, (3725 - 3600) / 60 =
        // 2 minutes, and 5 seconds.
        int _hour = (int)(seconds / (60 * 60));
        int _minute = (int)((seconds - (_hour * 60 * 60)) / 60);
        int _seconds = (int)(seconds - (_hour * 60 * 60) - (_minute * 60));

        return new System.TimeSpan(_hour, _minute, _seconds);
    }

    #endregion

	#region SCREEN SIZE ( Reverse logic )
    /// <summary>
    /// Logs the screen size, then reduces rwidth:rheight by their greatest common divisor and logs
    /// the result; nothing is returned.
    /// </summary>
    public static void GetDiplayAR(int rwidth, int rheight)
    {
        Debug.LogError( "devlog screen width : " + Screen.width + " : " + Screen.height);

        int X, Y, Z;

        int A, B = 0;

        // The smaller side goes in A, so the first pass of the loop swaps A and B, since A % B is
        // then A itself.
        if(rwidth < rheight)
        {
            A = rwidth;
            B = rheight;
        }
        else
        {
            A = rheight;
            B = rwidth;
        }

        // Euclid's algorithm. With 1920 and 1080 the remainders are 1080, 840, 240 and 120, then
        // 0, leaving B = 120, so X = 16 and Y = 9.
        while(A % B != 0)
        {
            Z = A % B;
            A = B;
            B = Z;
        }

        Z = B;

        X = rwidth / Z;
        Y = rheight / Z;

        Debug.LogError("devlog gcd : " + Z + ", " + rwidth + " : " + rheight + " = " + X + " : " + Y);

    }

    #endregion
}
