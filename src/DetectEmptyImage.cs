/*
 * Declares an empty component marked ExecuteInEditMode, so Unity also runs it in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DetectEmptyImage : MonoBehaviour
{
}
