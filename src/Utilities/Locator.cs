/*
 * Groups objects by 3D position. Each (x, y, z) is turned into a long key by
 * VirtualPosFunctions.ConvertVirtualPosToUniqueID, and each key maps to a list of the objects at
 * that spot, stored in a FastList. Buckets are created on first Add or MoveToLocation and are
 * never removed. The removal methods only empty them, which is why presence checks look at a
 * bucket's count.
 */
using System;
using System.Collections.Generic;

namespace Utilities
{
	public class Locator<T>
	{
		public Locator()
		{
		}

		/// <summary>
		/// Appends the objects of every bucket without clearing the target first; the order follows
		/// the dictionary's enumeration.
		/// </summary>
		public void FillAllObjects(ref List<T> listToFillNoClear)
		{
			Dictionary<long, List<T>> tDictionary = this.listObjects._TDictionary;
			foreach (KeyValuePair<long, List<T>> keyValuePair in tDictionary)
			{
				foreach (T item in keyValuePair.Value)
				{
					listToFillNoClear.Add(item);
				}
			}
		}

		/// <summary>
		/// Yields each bucket's live list, empty ones included.
		/// </summary>
		public IEnumerable<List<T>> IterateAllObjects()
		{
			Dictionary<long, List<T>> dic = this.listObjects._TDictionary;
			foreach (KeyValuePair<long, List<T>> item in dic)
			{
				yield return item.Value;
			}
		}

		public void Add(long posX, long posY, long posZ, T obj)
		{
			List<T> makeList = this.GetMakeList(posX, posY, posZ);
			makeList.Add(obj);
		}

		/// <summary>
		/// Creates an empty bucket for an unseen position, so every caller gets a list to work
		/// with.
		/// </summary>
		private List<T> GetMakeList(long posX, long posY, long posZ)
		{
			long key = VirtualPosFunctions.ConvertVirtualPosToUniqueID(posX, posY, posZ);
			if (!this.listObjects.ContainsKey(key))
			{
				this.listObjects.Add(key, new List<T>());
			}
			return this.listObjects.GetInstanceByKey(key);
		}

		public void Remove(long posX, long posY, long posZ, T obj)
		{
			long key = VirtualPosFunctions.ConvertVirtualPosToUniqueID(posX, posY, posZ);
			// A position with no bucket throws; an existing bucket that lacks obj is left
			// unchanged.
			if (!this.listObjects.ContainsKey(key))
			{
				throw new Exception("No deberia de pedir remover algo que no esta en la lista...");
			}
			List<T> instanceByKey = this.listObjects.GetInstanceByKey(key);
			instanceByKey.Remove(obj);
		}

		public void RemoveAll(long posX, long posY, long posZ)
		{
			long key = VirtualPosFunctions.ConvertVirtualPosToUniqueID(posX, posY, posZ);
			if (!this.listObjects.ContainsKey(key))
			{
				return;
			}
			List<T> instanceByKey = this.listObjects.GetInstanceByKey(key);
			instanceByKey.Clear();
		}

		public void RemoveAll()
		{
			Dictionary<long, List<T>> tDictionary = this.listObjects._TDictionary;
			foreach (KeyValuePair<long, List<T>> keyValuePair in tDictionary)
			{
				keyValuePair.Value.Clear();
			}
		}

		public void FillBasedOnLocation(long posX, long posY, long posZ, ref List<T> listToFillWithoutClearFirst)
		{
			long key = VirtualPosFunctions.ConvertVirtualPosToUniqueID(posX, posY, posZ);
			if (!this.listObjects.ContainsKey(key))
			{
				return;
			}
			List<T> instanceByKey = this.listObjects.GetInstanceByKey(key);
			foreach (T item in instanceByKey)
			{
				listToFillWithoutClearFirst.Add(item);
			}
		}

		public T GetFirstBasedOnLocation(long posX, long posY, long posZ)
		{
			// default(T) is returned only when no bucket exists. An existing bucket is indexed
			// directly, so it must hold at least one object; the same holds for
			// GetLastBasedOnLocation.
			long key = VirtualPosFunctions.ConvertVirtualPosToUniqueID(posX, posY, posZ);
			if (!this.listObjects.ContainsKey(key))
			{
				return default(T);
			}
			List<T> instanceByKey = this.listObjects.GetInstanceByKey(key);
			return instanceByKey[0];
		}

		public T GetLastBasedOnLocation(long posX, long posY, long posZ)
		{
			long key = VirtualPosFunctions.ConvertVirtualPosToUniqueID(posX, posY, posZ);
			if (!this.listObjects.ContainsKey(key))
			{
				return default(T);
			}
			List<T> instanceByKey = this.listObjects.GetInstanceByKey(key);
			return instanceByKey[instanceByKey.Count - 1];
		}

		public bool IsThereAnObject(long posX, long posY, long posZ)
		{
			long key = VirtualPosFunctions.ConvertVirtualPosToUniqueID(posX, posY, posZ);
			if (!this.listObjects.ContainsKey(key))
			{
				return false;
			}
			List<T> instanceByKey = this.listObjects.GetInstanceByKey(key);
			// Checks the count because emptied buckets remain in the map.
			return instanceByKey.Count > 0;
		}

		public void MoveToLocation(long currentPosX, long currentPosY, long currentPosZ, long newPosX, long newPosY, long newPosZ, T obj)
		{
			// Both buckets are created if missing. obj is added before it is removed, so when both
			// positions map to the same key it stays once, moved to the end: [obj, x] becomes
			// [obj, x, obj], then [x, obj].
			List<T> fromList = this.GetMakeList(currentPosX, currentPosY, currentPosZ);
			List<T> toList = this.GetMakeList(newPosX, newPosY, newPosZ);
			toList.Add(obj);
			fromList.Remove(obj);
		}

		public FastList<List<T>, long> listObjects = new FastList<List<T>, long>();
	}
}
