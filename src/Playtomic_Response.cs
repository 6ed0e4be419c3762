/*
 * The answer to a Playtomic request that Playtomic_Responder keeps by name: whether it succeeded and,
 * when not, why.
 */
using System;

public class Playtomic_Response {

	public bool Success;
	public string ErrorMessage;

	/// <summary>
	/// A failed response carrying the message, for a request that got no proper answer.
	/// </summary>
	public static Playtomic_Response GeneralError(string message)
	{
		Playtomic_Response response = new Playtomic_Response();
		response.Success = false;
		response.ErrorMessage = message;
		return response;
	}
	
}
