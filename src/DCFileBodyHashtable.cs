/*
 * Wraps a Hashtable, kept by reference, and merges newer data into it. Overwrite swaps in a deep
 * copy, append adds only the keys it lacks, and update also drops keys that newData lacks. Shared
 * keys keep their existing values.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class DCFileBodyHashtable{

	public System.Collections.Hashtable fileBody;
	
	public DCFileBodyHashtable(System.Collections.Hashtable body)
	{
		fileBody = body;
	}
	
	public void versionOverwrite(Hashtable newData){
		// This empties the very table handed to the constructor before fileBody is pointed at the
		// copy.
		fileBody.Clear();
		
		fileBody = DCUtility.DeepCopy<Hashtable>(newData);
	}
	
	public void versionAppend(Hashtable newData){
		if(fileBody == null || newData == null)
			return;
		
		// Every key must be a string, or the foreach cast throws.
		foreach(string key in newData.Keys)
		{
			if(!fileBody.ContainsKey(key))
			{
				fileBody[key] = newData[key];
			}
		}
	}
	
	public void versionUpdate(Hashtable newData){
		List<string> removeKey = new List<string>();
		
		if(fileBody == null || newData == null)
			return;
		
		foreach(string key in newData.Keys)
		{
			if(!fileBody.ContainsKey(key))
			{
				fileBody[key] = newData[key];
			}
		}
		
		// Keys are collected first and removed afterwards, because changing a Hashtable while
		// enumerating it throws.
		foreach(string key in fileBody.Keys)
		{
			if(!newData.ContainsKey(key))
			{
				removeKey.Add(key);
			}
		}
		
		foreach(string key in removeKey){
			fileBody.Remove(key);
		}
		removeKey.Clear();
	}
}
