/*
 * Marker attribute for properties, allowed once each, with no members.
 */
using System;
using landetro.NSM.Attributes;

namespace landetro.NSM.Attributes
{
	[System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple=false)]
	public class SkipDefaultValueAttribute : System.Attribute
	{
	}
}
