/*
 * Wraps this object's Transform and GameObject layer in properties. The Transform is cached on
 * first access, so every other property reads and writes through that one reference.
 */
using UnityEngine;

public class CNode : MonoBehaviour
{
    /// <summary>
    /// Stays null until the first read of node fills it.
    /// </summary>
    Transform _node;

    public Transform node
    {
        get
        {
            if (_node == null)
                _node = transform;
            return _node;
        }
    }

    public Transform root
    {
        get { return node.root; }
    }

    public Transform parent
    {
        get { return node.parent; }

        set { node.parent = value; }
    }

    public string parentName
    {
        get
        {
            // A root object with no parent gives an empty string rather than null.
            if (parent == null)
                return string.Empty;

            return parent.name;
        }
    }

    public Vector3 position
    {
        get { return node.position; }
        set { node.position = value; }
    }

    public Quaternion rotation
    {
        get { return node.rotation; }
        set { node.rotation = value; }
    }

    public Vector3 forward
    {
        get { return node.forward; }
        set { node.forward = value; }
    }

    public Vector3 localPosition
    {
        get { return node.localPosition; }
        set { node.localPosition = value; }
    }

    public Quaternion localRotation
    {
        get { return node.localRotation; }
        set { node.localRotation = value; }
    }

    public int layer
    {
        get { return gameObject.layer; }
        set { gameObject.layer = value; }
    }
}
