// Stand-in for Unity's script attributes (SerializeField, HideInInspector, ExecuteInEditMode) and the UnityEngine.Internal namespace, for running the game's scripts outside the engine.
using System;

namespace UnityEngine
{
	public sealed class SerializeField : Attribute { }

	public sealed class HideInInspector : Attribute { }

	public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Internal
{
	// Only here so that `using UnityEngine.Internal;` resolves.
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class DefaultValueAttribute : Attribute
	{
		public DefaultValueAttribute(string value) { }
	}
}
