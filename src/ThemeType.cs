/*
 * Theme choices: None at 0, then two themes numbered from 1.
 */
using UnityEngine;


public enum ThemeType
{
	None    = 0,
	Classic = 1,
	Youth   = 2,
}
