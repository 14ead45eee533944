/*
 * Empty MonoBehaviour with empty regions; it has no fields or methods.
 */
using UnityEngine;

public class iCloudController : MonoBehaviour
{
	#region Fields

	#endregion


	#region Unity Lifecycle

	#endregion


	#region Public Methods

	#endregion


	#region Private Methods

	#endregion

}
