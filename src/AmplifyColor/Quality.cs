/*
 * Defines two quality levels, Mobile and Standard, and nothing else.
 */
using UnityEngine;

namespace AmplifyColor
{
	public enum Quality 
	{
		Mobile,
		Standard
	}

}
