/*
 * A mineable resource. Either action raises OnCollectResource with its ResourceData, then queues
 * its own GameObject for destruction.
 */
using UnityEngine;

public class Resource : Usable
{
    public delegate void CollectResource(ResourceData resourceData);

    public static event CollectResource OnCollectResource;

    public ResourceData resourceData;

    public override void UseAction1()
    {
        // Broadcast Event
        if (OnCollectResource != null) {
            OnCollectResource(resourceData);
        }

        Destroy(gameObject);
    }

    public override void UseAction2()
    {
        UseAction1();
    }
}
