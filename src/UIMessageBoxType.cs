/*
 * Chat entry kinds: even values are mine, odd values others'; None is -1.
 */
using UnityEngine;



public enum UIMessageBoxType
{
	None     = -1,
	MyText   = 0,
	OtherText= 1,
	MyVoice  = 2,
	OtherVoice = 3,
	MyCard   = 4,
	OtherCard = 5,
	MyCanvass = 6,
	OtherCanvass = 7,
}
