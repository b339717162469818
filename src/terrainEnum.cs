/*
 * Lists terrain piece kinds; NONE comes last, with value 11.
 */
using UnityEngine;

public enum terrainEnum
{
	CLTWO,
	PTWO,
	CRTWO,
	CLTHREE,
	PTHREE,
	CRTHREE,
	CLTEN,
	PTEN,
	CRTEN,
	RAMPUP,
	RAMPDOWN,
	NONE,
}
