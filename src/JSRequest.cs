using System.Collections;
using UnityEngine;

/**
 * Asks the page the game runs in. The script of GetScript is evaluated there; the page answers with
 * SendMessage(object, "OnResponse", answer) to the object that CALLBACK_OBJECT_NAME names (a
 * quoted string, one object per request). ParseResponse reads the answer into the result; a null
 * result cancels the request. In the editor there is no page: GetEditorResponse answers.
 */
public abstract class JSRequest<T> : Request<T>
{
	protected readonly string CALLBACK_OBJECT_NAME;

	private JSRequestReceiver receiver;

	protected JSRequest()
	{
		receiver = new GameObject("JSRequest").AddComponent<JSRequestReceiver>();
		receiver.gameObject.name += receiver.GetInstanceID();
		receiver.onResponse = OnResponse;
		CALLBACK_OBJECT_NAME = "'" + receiver.gameObject.name + "'";
	}

	public override Coroutine Start()
	{
		state = RequestState.PENDING;
		if (Application.isEditor)
		{
			OnResponse(GetEditorResponse());
		}
		else
		{
			Application.ExternalEval(GetScript());
		}
		return receiver.StartCoroutine(WaitForResponse());
	}

	private IEnumerator WaitForResponse()
	{
		while (state == RequestState.PENDING)
		{
			yield return null;
		}
		Object.Destroy(receiver.gameObject);
	}

	private void OnResponse(string message)
	{
		result = ParseResponse(message);
		state = result == null ? RequestState.CANCELLED : RequestState.DONE;
	}

	protected abstract string GetScript();

	protected abstract T ParseResponse(string message);

	protected abstract string GetEditorResponse();

	// For a text put between single quotes in the script.
	protected static string EscapeString(string text)
	{
		return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\n", "\\n");
	}
}
