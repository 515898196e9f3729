/*
 * Flags with only Timezone (1) defined. None is 0.
 */
using System;
namespace JalvaDor {
    [Flags]
    public enum RefSymbolFlags {
        None		= 0,
        Timezone	= 1,
    }
}
