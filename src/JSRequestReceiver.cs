using UnityEngine;

/**
 * The object a JSRequest is answered on: the page sends the answer to OnResponse.
 */
public class JSRequestReceiver : MonoBehaviour
{
	public System.Action<string> onResponse;

	private void OnResponse(string message)
	{
		onResponse(message);
	}
}
