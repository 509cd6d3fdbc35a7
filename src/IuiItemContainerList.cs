/*
 * Anything implementing this hands back the Transform at the root of its list.
 */
using UnityEngine;

public interface IuiItemContainerList
{
    Transform GetListRootTransform();
}
