// Stand-ins for the add-ons the game's scenes carry: the Spine runtime (a duck's skeleton animation ends at
// once), the NGUI grid add-on (UIBetterGrid, UIScrollBounds, UIBetterCenterOnChild) and the billing store
// that the SDK_Soomla prefab wraps. Called members only.
using System;
using UnityEngine;

namespace Spine
{
	public class TrackEntry { }

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public event StartEndDelegate Start;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Start?.Invoke(this, trackIndex);
			return new TrackEntry();
		}
	}

	public class Skeleton
	{
		public string skin;
		public void SetToSetupPose() { }
		public void SetSlotsToSetupPose() { }
		public void SetBonesToSetupPose() { }
		public void SetSkin(string skinName) { skin = skinName; }
	}
}

public class SkeletonAnimation : MonoBehaviour, IMadeOnDemand
{
	public Spine.AnimationState state = new Spine.AnimationState();
	public Spine.Skeleton skeleton = new Spine.Skeleton();
}

/// <summary>Lays children out on a grid of itemSizeX by itemSizeY, sorted by name.</summary>
public class UIBetterGrid : MonoBehaviour
{
	public int itemSizeX, itemSizeY, minIndex, maxIndex;
	public void SortAlphabetically()
	{
		int i = 0;
		foreach (var t in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Cast<Transform>(transform), x => x.name))
			t.localPosition = new Vector3(0, -itemSizeY * i++, 0);
	}
}

public class UIScrollBounds : MonoBehaviour
{
	public void init(UIBetterGrid grid, int colQuan) { }
}

public class UIBetterCenterOnChild : MonoBehaviour { }

namespace Soomla
{
	/// <summary>
	/// The billing store stand-in: it has no store behind it, so every purchase answers unpaid
	/// (cancelled). Only a test's own call to answerPaidForTest makes it answer paid.
	/// </summary>
	public static class SoomlaStore
	{
		static bool answerPaid;
		static int receipts;

		public static void answerPaidForTest(bool paid) { answerPaid = paid; }

		public static void BuyMarketItem(string productId, Action<string> onPaid, Action<string> onCancelled)
		{
			if (answerPaid) onPaid(productId + ":" + (++receipts));
			else onCancelled(productId);
		}
	}
}
