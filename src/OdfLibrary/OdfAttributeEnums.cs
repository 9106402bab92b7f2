using System;

namespace taldeVo.Odf
{
	//Enum used in OdfDocument.SetAttribute()
	public enum OdfAttributeType
	{
		String,
		Int,
		Float,
		FloatF,
		Boolean
	}
	
	//Enum used in OdfDocument.SetAttributeArray()
	public enum OdfAttributeArrayType
	{
		String,
		/// <summary>
		/// Unlike OdfAttributeType, this enum has StringMultiLine and no Boolean.
		/// </summary>
		StringMultiLine,
		Int,
		Float,
		FloatF
	}
}
