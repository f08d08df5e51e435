/*
 * Strategy for producing a schema id when none is defined: leave it unset, use the type name, or
 * use the assembly-qualified name.
 */
namespace Newtonsoft.Json.Schema {
	
	
	public enum UndefinedSchemaIdHandling {
		
		None = 0,
		
		UseTypeName = 1,
		
		UseAssemblyQualifiedName = 2,
	}
}
