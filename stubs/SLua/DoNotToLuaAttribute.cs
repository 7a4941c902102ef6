// Stands in for SLua's DoNotToLua marker: keeps a member out of generated bindings. Nothing here
// generates bindings, so it only has to exist.
using System;

public class DoNotToLuaAttribute : Attribute
{
}
