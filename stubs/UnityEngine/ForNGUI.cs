// Stands in for Unity: the member of Component that the NGUI callers read on widgets.
namespace UnityEngine
{
	public partial class Component
	{
		/// <summary>The Collider on this object, or null.</summary>
		public Collider collider { get { return GetComponent<Collider>(); } }
	}
}
