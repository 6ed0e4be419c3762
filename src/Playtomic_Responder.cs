/*
 * A store of Playtomic_Response objects keyed by name, where
 * looking up an unknown name gives an error response.
 */
using System;
using System.Collections.Generic;

public class Playtomic_Responder{
	
	public Dictionary<String, Playtomic_Response> Responses = new Dictionary<String, Playtomic_Response>();
	
	public Playtomic_Responder(){
		
	}
	
	public Playtomic_Response GetResponse(string name)
	{
		if (Responses.ContainsKey (name))
			return Responses [name];
		
		// An unknown name gets a general error response, so callers get an error response instead
		// of a missing-key exception.
		return Playtomic_Response.GeneralError("No response found");
	}
	
	public void SetResponse(Playtomic_Response response, string name)
	{
		if (Responses.ContainsKey (name))
			Responses [name] = response;
		else
			Responses.Add (name, response);
	}
	
}
