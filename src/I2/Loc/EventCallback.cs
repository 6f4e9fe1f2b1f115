/*
 * Execute calls MethodName through SendMessage on Target's GameObject, passing Sender, only in
 * play mode with a live target; a missing receiver raises no error.
 */
using System;
using UnityEngine;


#region Editor Callbacks

namespace I2.Loc
{
	#region UTILS

	[Serializable]
	public class EventCallback
	{
		public MonoBehaviour Target;
		public string MethodName = string.Empty;

		public void Execute(UnityEngine.Object Sender=null)
		{
			if (Target && Application.isPlaying)
				Target.gameObject.SendMessage(MethodName, Sender, SendMessageOptions.DontRequireReceiver );
		}
	}

	#endregion


}
#endregion
