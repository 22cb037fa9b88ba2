// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the forwarders to the
// GameObject, enabled with OnEnable/OnDisable, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;

		public GameObject gameObject { get { return gameObjectField; } }
		public Transform transform { get { return gameObjectField.transform; } }

		internal override string GetName() { return gameObjectField.name; }
		internal override void SetName(string value) { gameObjectField.name = value; }

		public string tag
		{
			get { return gameObjectField.tag; }
			set { gameObjectField.tag = value; }
		}

		public bool CompareTag(string tag) { return gameObjectField.CompareTag(tag); }

		public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObjectField.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObjectField.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObjectField.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObjectField.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectField.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectField.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObjectField.BroadcastMessage(methodName); }

		public Rigidbody rigidbody { get { return gameObjectField.rigidbody; } }
		public AudioSource audio { get { return gameObjectField.audio; } }
		public Animation animation { get { return gameObjectField.animation; } }
		public Camera camera { get { return gameObjectField.camera; } }
		public Renderer renderer { get { return gameObjectField.renderer; } }
		public Collider collider { get { return gameObjectField.collider; } }

		// Called on a clone once its fields are copied, for engine components holding state.
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				Runtime.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return enabledField && gameObjectField.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableSent;
		internal int liveFromFrame;     // enabled or activated mid-frame: updates begin next frame

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Scheduler.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Messages.InvokeForCoroutine(this, methodName, value);
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Scheduler.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Scheduler.Stop(this, methodName); }
		public void StopAllCoroutines() { Scheduler.StopAll(this); }

		public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
