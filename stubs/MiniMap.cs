// Stand-in for the minimap plugin (bl_MiniMap, bl_MiniMapItem): it keeps its target; nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;
	public bool DynamicRotation;
}

/// <summary>Its object's marker on the minimap shows while the item is enabled.</summary>
public class bl_MiniMapItem : MonoBehaviour
{
	public void DestroyReference()
	{
		enabled = false;
	}
}
