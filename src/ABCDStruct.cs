/*
 * Serializable value type holding four unsigned 32-bit fields named A, B, C and D.
 */
using System;

[Serializable]
internal struct ABCDStruct
{
    public uint A,B,C,D;
}
