/*
 * Static helpers shared by the game: logging wrappers, component lookup, creating or cloning
 * GameObjects under a parent with an optional transform reset, string-to-number conversion, layer
 * and animator-state checks, and a weighted quadratic curve. The path-based cloning overloads
 * fetch the prefab through ResourceController's cache and then reuse the GameObject overload. The
 * generic overloads wrap the non-generic ones and then fetch the requested component.
 */
using System;
using UnityEngine;

public static class Function
{
    #region log
    public static void Log(string content = "") // Log 함수 재정의
    {
        Debug.Log(content);
    }
    public static void Log(string format, params object[] contents) // Log 포멧 형으로 함수 재정의
    {
        // String.Format throws FormatException when a placeholder has no matching argument, e.g.
        // "{1}" with only one content.
        string content = String.Format(format, contents);

        Debug.Log(content);
    }
    #endregion

    #region GameObject
    // 컴포넌트 찾아 넣을 오브젝트 반환 (이미 있으면 기존 오브젝트를 반환함)
    public static T AddComponent<T>(GameObject obj) where T : Component
    {
        T comp = obj.GetComponent<T>();
        // An existing T is returned as is, so calling this twice never stacks a second T on the
        // same object.
        if (comp == null)
        {
            comp = obj.AddComponent<T>();
        }
        return comp;
    }
    // 이름으로 오브젝트 찾아 컴포넌트 반환
    public static T FindComponent<T>(string name) where T : Component
    {
        // The search covers the named object and its children, returning the first T found.
        return GameObject.Find(name).GetComponentInChildren<T>();
    }
    public static GameObject CreateGameObject(
        string name, GameObject parent,
        bool isWorldStay = false, bool isResetTransform = true)
    {
        GameObject result = new GameObject(name);
        if (parent != null)
        {
            // With isWorldStay false the child keeps its local values, so the reset below is
            // relative to the parent.
            result.transform.SetParent(parent.transform, isWorldStay);
        }
        if (isResetTransform)
        {
            result.transform.localPosition = Vector3.zero;
            result.transform.localEulerAngles = Vector3.zero;
            result.transform.localScale = Vector3.one;
        }
        return result;
    }
    // 이미 생성된 게임오브젝트를 복제할 때
    public static GameObject CreateCopiedGameObject(
        string name, GameObject origin, GameObject parent,
        bool isWorldStay = false, bool isResetTransform = true)
    {
        // The clone starts at the world origin with identity rotation; the parent and transform
        // handling below then sets the local values as requested.
        GameObject result = GameObject.Instantiate(origin, Vector3.zero, Quaternion.identity);
        if (parent != null)
        {
            result.transform.SetParent(parent.transform, isWorldStay);
            // When parented but not resetting, local position and rotation are copied from origin,
            // so the clone sits relative to the new parent as origin sat to its own; scale keeps
            // what Instantiate and SetParent produced.
            if (!isResetTransform)
            {
                result.transform.localPosition = origin.transform.localPosition;
                result.transform.localEulerAngles = origin.transform.localEulerAngles;
            }
        }
        // This also applies with no parent, where local values equal world values.
        if (isResetTransform)
        {
            result.transform.localPosition = Vector3.zero;
            result.transform.localEulerAngles = Vector3.zero;
            result.transform.localScale = Vector3.one;
        }
        result.name = name;
        return result;
    }

    // 주어진 경로에서 프리팹 받아와서 복제할 때
    public static GameObject CreateCopiedGameObject(
        string name, string filePath, GameObject parent,
        bool isWorldStay = false, bool isResetTransform = true)
    {
        // The prefab comes through the cache, so repeated clones of the same path load it only
        // once.
        GameObject origin = ResourceController.Instance.GetObjectForKey(filePath);
        return CreateCopiedGameObject(name, origin, parent, isWorldStay, isResetTransform);
    }

    // 컴포넌트 찾아 넣을 오브젝트 반환 (이미 있으면 기존 오브젝트를 반환함)
    public static T CreateGameObject<T>(
        string name, GameObject parent,
        bool isWorldStay = false, bool isResetTransform = false) where T : Component
    {
        // The generic overloads default isResetTransform to false, unlike the non-generic ones,
        // whose default is true.
        GameObject result = CreateGameObject(name, parent, isWorldStay, isResetTransform);
        return Function.AddComponent<T>(result);
    }
    // 매개변수로 오브젝트 반환 (이미 있으면 기존 오브젝트를 반환함)
    public static T CreateCopiedGameObject<T>(
        string name, GameObject origin, GameObject parent,
        bool isWorldStay = false, bool isResetTransform = false) where T : Component
    {
        GameObject result = CreateCopiedGameObject(name, origin, parent, isWorldStay, isResetTransform);
        // The search covers the clone and its children, so T may sit on a nested object; the
        // result is null when none has it.
        return result.GetComponentInChildren<T>();
    }
    // 주어진 경로에서 프리팹 받아와서 복제할 때
    public static T CreateCopiedGameObject<T>(
        string name, string filepath, GameObject parentObject,
        bool isWorldStay = false, bool isResetTransform = false) where T : Component
    {
        GameObject result = CreateCopiedGameObject(name, filepath, parentObject, isWorldStay, isResetTransform);
        return result.GetComponentInChildren<T>();
    }
    #endregion

    #region Canvas
    public static Vector2 MousePositionToCanvasSpace(Canvas canvas, Vector3 mousePos)
    {
        // The mouse point is converted through the main camera's world space and then scaled by
        // the canvas plane distance; only x and y are kept.
        Vector3 res = Camera.main.ScreenToWorldPoint(mousePos) * canvas.planeDistance;
        return new Vector2(res.x, res.y);
    }
    #endregion

    #region Convert
    public static int STOI(string str)
    {
        // int.Parse throws on null, empty or non-numeric text and follows the current culture;
        // float.Parse below behaves the same way.
        return int.Parse(str);
    }
    public static float STOF(string str)
    {
        return float.Parse(str);
    }
    public static string FloatToDigitString(float value, int count)
    {
        // For count zero or below it logs an error and falls back to default float formatting.
        if (count <= 0)
        {
            Debug.LogError("count cannot be less than zero(inclusive)");
            return value.ToString();
        }

        // This builds a fixed-precision pattern: count 2 gives "{0:0.00}", so 3.14159 formats as
        // "3.14".
        string formatString = "{0:0.";
        for (int i = 0; i < count; i++)
        {
            formatString += "0";
        }
        formatString += "}";

        return string.Format(formatString, value);
    }
    #endregion

    // 레이어 이름이랑 비교
    public static bool DistinguishLayerName(GameObject obj, string layerName)
    {
        // NameToLayer returns -1 for an unknown name, which no object's layer equals, so the
        // result is then false.
        return obj.layer.Equals(LayerMask.NameToLayer(layerName));
    }

    // 원하는 애니메이션 상태가 현재 재생 중이면 T, 아니면 F
    public static bool IsCurrentAnimationName(Animator animator, string name, int layerIndex = 0)
    {
        // Only the current state is checked, not one being transitioned to.
        return animator.GetCurrentAnimatorStateInfo(layerIndex).IsName(name);
    }

    public static Vector2 GetPointOnQuadraticBezierCurve(Vector2 p0, Vector2 p1,
        Vector2 p2, float t, float curvature = 3.0f)
    {
        float invT = 1.0f - t;
        float tt = t * t;
        float invTT = invT * invT;
        // The weights are (1-t)^2, curvature*(1-t)*t and t^2, and they sum to 1 only when
        // curvature is 2; at t = 0.5 and curvature 3 they are 0.25, 0.75 and 0.25.
        return invTT * p0 + curvature * invT * t * p1 + tt * p2;
    }
}
