/*
 * Keeps items both in insertion order and by key, plus a third map from each key to its item's
 * position in the list. Add appends to all three. RemoveByKey removes from the list and shifts
 * down every stored position above the removed one. The index-based lookups scan that map for the
 * key holding a given position instead of reading the list directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utilities
{
	public class FastList<INST_TYPE, INDEXER_TYPE>
	{
		public FastList()
		{
		}

		/// <summary>
		/// Returns the internal list itself; editing it directly leaves the key-to-position map
		/// unchanged.
		/// </summary>
		public List<INST_TYPE> _TList
		{
			get
			{
				return this.tList;
			}
		}

		public Dictionary<INDEXER_TYPE, INST_TYPE> _TDictionary
		{
			get
			{
				return this.tDic;
			}
		}

		public void Add(INDEXER_TYPE key, INST_TYPE item)
		{
			// The position map is added to first, so a duplicate key makes Dictionary.Add throw
			// before the list or the item dictionary change.
			this.dicInstancesKeysForDic.Add(key, this.tList.Count);
			this.tList.Add(item);
			this.tDic.Add(key, item);
		}

		public void Mod(INDEXER_TYPE key, INST_TYPE val)
		{
			// A missing key throws KeyNotFoundException here before anything is changed.
			int index = this.dicInstancesKeysForDic[key];
			this.tList[index] = val;
			this.tDic[key] = val;
		}

		public void RemoveByKey(INDEXER_TYPE key)
		{
			int index = this.dicInstancesKeysForDic[key];
			this.tList.RemoveAt(index);
			this.tDic.Remove(key);
			// Positions after the removed one move down by one, e.g. a→0, b→1, c→2 with b removed
			// gives c→1; b itself holds the removed position, not a larger one, so it is
			// untouched.
			this.DecreaseIndexesInDic(index);
			this.dicInstancesKeysForDic.Remove(key);
		}

		private void DecreaseIndexesInDic(int index)
		{
			// Keys are gathered first so the dictionary is not written while it is being
			// enumerated. listUtility is static and shared by every FastList with the same type
			// arguments.
			FastList<INST_TYPE, INDEXER_TYPE>.listUtility.Clear();
			foreach (KeyValuePair<INDEXER_TYPE, int> keyValuePair in this.dicInstancesKeysForDic)
			{
				if (keyValuePair.Value > index)
				{
					FastList<INST_TYPE, INDEXER_TYPE>.listUtility.Add(keyValuePair.Key);
				}
			}
			for (int i = 0; i < FastList<INST_TYPE, INDEXER_TYPE>.listUtility.Count; i++)
			{
				INDEXER_TYPE key = FastList<INST_TYPE, INDEXER_TYPE>.listUtility[i];
				int currentIndex = this.dicInstancesKeysForDic[key];
				if (currentIndex > index)
				{
					this.dicInstancesKeysForDic[key] = currentIndex - 1;
				}
			}
			FastList<INST_TYPE, INDEXER_TYPE>.listUtility.Clear();
		}

		public void RemoveByIndex(int index)
		{
			INDEXER_TYPE key = default(INDEXER_TYPE);
			foreach (KeyValuePair<INDEXER_TYPE, int> keyValuePair in this.dicInstancesKeysForDic)
			{
				if (keyValuePair.Value == index)
				{
					key = keyValuePair.Key;
					break;
				}
			}
			this.RemoveByKey(key);
		}

		public INST_TYPE GetInstanceByKey(INDEXER_TYPE key)
		{
			return this.tDic[key];
		}

		public INST_TYPE GetInstanceByIndex(int index)
		{
			// Scans the position map for the key rather than indexing tList.
			INDEXER_TYPE key = default(INDEXER_TYPE);
			foreach (KeyValuePair<INDEXER_TYPE, int> keyValuePair in this.dicInstancesKeysForDic)
			{
				if (keyValuePair.Value == index)
				{
					key = keyValuePair.Key;
					break;
				}
			}
			return this.tDic[key];
		}

		public INDEXER_TYPE GetKeyByIndex(int index)
		{
			// Returns default(INDEXER_TYPE) when no key holds that position.
			INDEXER_TYPE result = default(INDEXER_TYPE);
			foreach (KeyValuePair<INDEXER_TYPE, int> keyValuePair in this.dicInstancesKeysForDic)
			{
				if (keyValuePair.Value == index)
				{
					result = keyValuePair.Key;
					break;
				}
			}
			return result;
		}

		public int Count
		{
			get
			{
				return this.tList.Count;
			}
		}

		public bool ContainsKey(INDEXER_TYPE key)
		{
			return this.tDic.ContainsKey(key);
		}

		public void Clear()
		{
			this.tDic.Clear();
			this.tList.Clear();
			this.dicInstancesKeysForDic.Clear();
		}

		private List<INST_TYPE> tList = new List<INST_TYPE>();

		private Dictionary<INDEXER_TYPE, INST_TYPE> tDic = new Dictionary<INDEXER_TYPE, INST_TYPE>();

		private Dictionary<INDEXER_TYPE, int> dicInstancesKeysForDic = new Dictionary<INDEXER_TYPE, int>();

		private static List<INDEXER_TYPE> listUtility = new List<INDEXER_TYPE>();
	}
}
