// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour with its coroutines, Transform
// and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;
        internal bool enabledSent;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Empty in this stub; Unity's Behaviour adds enabled and isActiveAndEnabled, which do not
    /// exist here.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the enumerator to its first yield at once.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Engine.Error("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in Engine.coroutines)
            {
                if (coroutine.owner == this && coroutine.root == routine)
                {
                    coroutine.done = true;
                }
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running enumerator with the nested ones it yielded; `yield return null` waits a frame,
    /// WaitForSeconds waits game time, a yielded Coroutine waits for that one to end.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private float resumeAt;
        private Coroutine waitingFor;
        private int advancedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            this.root = root;
            stack.Push(root);
        }

        internal bool Ready
        {
            get
            {
                return !done && advancedFrame != Time.frameCount && Time.time >= resumeAt - 1e-4f
                    && (waitingFor == null || waitingFor.done);
            }
        }

        internal void Advance()
        {
            advancedFrame = Time.frameCount;
            resumeAt = 0;
            waitingFor = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Engine.Error(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    resumeAt = Time.time + wait.seconds;
                }
                else if (current is Coroutine other)
                {
                    waitingFor = other;
                }
                return;
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentValue;
        private Vector3 local;

        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return parentValue == null ? this : parentValue.root; } }

        /// <summary>
        /// The world position: the parent's position plus the local one (the game neither turns nor
        /// scales a parent).
        /// </summary>
        public Vector3 position
        {
            get { return parentValue == null ? local : parentValue.position + local; }
            set { local = parentValue == null ? value : value - parentValue.position; }
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        /// <summary>
        /// Product of the scales up the hierarchy; colliders grow with it.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 scale = parentValue == null ? Vector3.one : parentValue.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parentValue == null ? Engine.RootIndex(gameObject) : parentValue.children.IndexOf(this);
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            parentValue = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            if (was != gameObject.activeInHierarchy && !gameObject.pending)
            {
                Engine.ActiveChanged(gameObject, !was);
            }
        }

        public IEnumerator GetEnumerator()
        {
            // Walks a copy of the children, so reparenting or destroying them inside the loop
            // still visits each one; Unity's enumerator reads the live children by index.
            return children.ToArray().GetEnumerator();
        }

        internal virtual void CopyTo(Transform other)
        {
            other.local = local;
            other.localScale = localScale;
            other.rotation = rotation;
        }

        /// <summary>
        /// Hands the place in the hierarchy over to the transform that replaces this one.
        /// </summary>
        internal void MoveTo(Transform other)
        {
            CopyTo(other);
            other.parentValue = parentValue;
            if (parentValue != null)
            {
                parentValue.children[parentValue.children.IndexOf(this)] = other;
            }
            foreach (Transform child in children)
            {
                child.parentValue = other;
                other.children.Add(child);
            }
            children.Clear();
        }
    }

    /// <summary>
    /// This stub has no anchors, offsets or rect, only sizeDelta and pivot as plain values that
    /// move nothing. In Unity these decide where the rectangle sits and how big it is.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        internal override void CopyTo(Transform other)
        {
            base.CopyTo(other);
            if (other is RectTransform rect)
            {
                rect.sizeDelta = sizeDelta;
                rect.pivot = pivot;
            }
        }
    }
}
