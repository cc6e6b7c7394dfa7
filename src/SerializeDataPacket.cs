/*
 * Collects values under named fields and flattens them into one string: the ID and a newline, then
 * for each field its name, a closing brace, its values joined by commas, and a caret.
 */
using UnityEngine;
using System.Collections.Generic;

public class SerializeDataPacket 
{

	string ID;
	Dictionary<string,List<object>> fieldAndData = new Dictionary<string, List<object>>();

	public SerializeDataPacket(string id)
	{
		ID = id;
	}

	public void AddDataToField(string Field, object data)
	{
		if(!fieldAndData.ContainsKey(Field))
		{
			List<object> arr = new List<object>();
			arr.Add(data);
			fieldAndData.Add(Field,arr); 
		}
		else{
			fieldAndData[Field].Add(data);
		}
	}

	public void RemoveDataFromField(string Field, object data){
		// List.Remove drops only the first value equal to data.
		if(fieldAndData.ContainsKey(Field) && fieldAndData[Field].Contains(data)){
			fieldAndData[Field].Remove(data);
		}
	}

	public void ClearField(string Field)
	{
		// ClearField and GetDataOfField index directly, so an unknown field throws
		// KeyNotFoundException.
		fieldAndData[Field].Clear ();
		fieldAndData.Remove (Field);
	}

	public List<object> GetDataOfField(string Field)
	{
		return fieldAndData[Field];
	}

	public string GetSerializeData()
	{
		string _retStr = ID + "\n";
		foreach(KeyValuePair<string,List<object>> keyValue in fieldAndData)
		{
			// Example: ID "A" with field T holding 1 and 2 gives "A\nT}1,2^".
			_retStr += keyValue.Key + "}" + string.Join(",", keyValue.Value) + "^";
		}
		
		return _retStr;
	}
}
