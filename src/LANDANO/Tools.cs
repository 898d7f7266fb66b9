/*
 * Inserts a score into a list kept in descending order and trims it to a maximum length, ten by
 * default.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
namespace LANDANO
{
	public class Tools
	{
		
		
		public static List<int> InsertScore(List<int> org, int newScore)
		{
			return InsertScore(org,newScore,10);
		}
		
		public static List<int> InsertScore(List<int> org, int newScore, int maxLength)
		{
			int i = 0;
			if(org == null)
			{
				throw new Exception("空链表");
			}
			if(maxLength <= 0)
			{
				throw new Exception("最大长度必须大于0");
			}
			
			// Stops at the first entry lower than the new score, so equal scores already in the
			// list stay ahead. For example, [9,7,7] with 7 inserts at index 3.
			for(; i < org.Count; i ++)
			{
				if(newScore > org[i])
					break;
			}
			
			// A score that would land at or beyond maxLength is dropped. The same list object is
			// changed and returned.
			if(i < maxLength)
			{
				org.Insert(i,newScore);
			}
			
			while(org.Count > maxLength)
			{
				org.RemoveAt(org.Count-1);
			}
			return org;
		}
	}
}
