/*
 * Turns one spreadsheet row of the star rewards into typed fields: the total of stars that earns
 * the reward and the number of keys given. A value that will not convert is logged through
 * Debug.LogError and the field keeps its default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	[Serializable]
	public class RewardsDataRow : IGoogle2uRow
	{
		public int _collectibles;
		public int _rewardKey;

		public RewardsDataRow(string __ID, string __collectibles, string __rewardKey)
		{
			int tmp_collectibles;
			if (Int32.TryParse(__collectibles, out tmp_collectibles))
			{
				this._collectibles = tmp_collectibles;
			}
			else
			{
				Debug.LogError("Failed To Convert _collectibles string: " + __collectibles + " to int");
			}
			int tmp_rewardKey;
			if (Int32.TryParse(__rewardKey, out tmp_rewardKey))
			{
				this._rewardKey = tmp_rewardKey;
			}
			else
			{
				Debug.LogError("Failed To Convert _rewardKey string: " + __rewardKey + " to int");
			}
		}
	}
}
