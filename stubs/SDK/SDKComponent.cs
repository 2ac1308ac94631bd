// Stand-in for the publisher's SDK (not here): the base of components that buy through SDKManager;
// BuySucceeded is called on the buyer when its purchase is paid. NPCDetect names the SDK's
// PromotSystem namespace but uses nothing from it, so that namespace is empty here.
using UnityEngine;

namespace PromotSystem
{
}

public class SDKComponent : MonoBehaviour
{
	/// <summary>The purchase is paid; subclasses act on it.</summary>
	public virtual void BuySucceeded()
	{
	}
}
