/*
 * Abstraction exposing the metadata class Type that an attribute refers to.
 */
using Newtonsoft.Json.Utilities;
using System;
namespace Newtonsoft.Json.Serialization {
	using Newtonsoft.Json;
	
	internal interface IMetadataTypeAttribute {
		
		Type MetadataClassType {
			get;
		}
	}
}
