/*
 * Declares an unsigned 32-bit enum whose only named member is None, zero.
 */
using System;
using System.Collections.Frozen;

namespace WelteVik.Generated
{
    // Enums.

    public enum UnknownConfigEnum : UInt32
    {
        None = 0U,
    }
}
