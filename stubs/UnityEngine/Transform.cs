// Stand-in for the engine's Transform and RectTransform (UnityEngine): position, rotation, scale and the parent/children tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentValue;
        internal readonly List<Transform> Children = new List<Transform>();
        Vector3 localPositionValue = Vector3.zero;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        internal Transform()
        {
        }

        internal void TakeOver(Transform old)
        {
            parentValue = old.parentValue;
            if (parentValue != null)
                parentValue.Children[parentValue.Children.IndexOf(old)] = this;
            Children.AddRange(old.Children);
            foreach (Transform child in Children)
                child.parentValue = this;
            localPositionValue = old.localPositionValue;
            localRotationValue = old.localRotationValue;
            localScaleValue = old.localScaleValue;
        }

        public bool hasChanged { get; set; }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentValue != null)
                    t = t.parentValue;
                return t;
            }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return Children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentValue)
                return;
            for (Transform t = newParent; t != null; t = t.parentValue)
                if (t == this)
                    return;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (wasActive && newParent != null && !newParent.gameObject.activeInHierarchy)
                EngineLoop.DeactivateTree(gameObject);
            DetachFromParent();
            parentValue = newParent;
            if (newParent != null)
                newParent.Children.Add(this);
            else
                gameObject.ownScene = SceneManagement.SceneManager.GetActiveScene();
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            if (!wasActive && gameObject.activeInHierarchy)
                EngineLoop.ActivateTree(gameObject);
            hasChanged = true;
        }

        static float Divide(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        internal void SetParentSilently(Transform newParent)
        {
            parentValue = newParent;
            newParent.Children.Add(this);
        }

        internal void DetachFromParent()
        {
            if (parentValue != null)
                parentValue.Children.Remove(this);
            parentValue = null;
        }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentValue)
                if (t == other)
                    return true;
            return false;
        }

        public int GetSiblingIndex()
        {
            // Unity gives a root its index among its scene's root objects; here every root gets 0,
            // and SetSiblingIndex below leaves a root where it is.
            return parentValue == null ? 0 : parentValue.Children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentValue == null)
                return;
            List<Transform> siblings = parentValue.Children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                if (part == "..")
                    next = current.parentValue;
                else
                    foreach (Transform child in current.Children)
                        if (child.name == part)
                        {
                            next = child;
                            break;
                        }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value.normalized; hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // Unity's lossyScale also folds in parent rotations and is only approximate under
            // skew; here the scales are multiplied axis by axis, so the two agree only while
            // rotations keep the axes aligned.
            get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPositionValue, localRotationValue, localScaleValue);
                return parentValue == null ? local : parentValue.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
            return parentValue == null ? p : parentValue.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            return InverseScale(Quaternion.Inverse(localRotationValue) * (p - localPositionValue));
        }

        Vector3 InverseScale(Vector3 v)
        {
            return new Vector3(Divide(v.x, localScaleValue.x), Divide(v.y, localScaleValue.y), Divide(v.z, localScaleValue.z));
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
                rotation = Quaternion.LookRotation(direction, worldUp);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            // Unity measures anchoredPosition from the anchor reference point, taking the pivot
            // into account; here it is just the x and y of localPosition, and the anchors are
            // ignored.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Rect rect
        {
            // Unity's rect size is sizeDelta plus the span the anchors cover in the parent; here
            // it is sizeDelta alone, so with pivot 0.5 and the default 100 by 100 the rect runs
            // from -50 to 50 on each axis.
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++)
                fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }
    }
}
