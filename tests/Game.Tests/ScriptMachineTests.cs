using RogueLib;
using UnityEngine;
using Xunit;

public class ScriptMachineTests
{
	// ScriptMachine starts Lua with BindCustom's classes: a chunk it runs reads and writes a bound
	// object's property, calls its method, and gets a C# exception back as a Lua error.
	[Fact]
	public void LuaChunkReachesBoundObject()
	{
		var machine = new GameObject("ScriptMachine").AddComponent<ScriptMachine>();
		machine.DoExecute(@"
function Run(p)
	local x = p.x
	p.y = 7
	p:Set(x + 1, p.y + 1)
	local ok, err = pcall(function() p:Set(nil) end)
	return x, ok, err
end");
		var point = new POINT(2, 3);
		var r = (object[])machine.Execute("Run", point);
		Assert.Equal(2.0, r[0]);
		Assert.Equal(3, point.x);
		Assert.Equal(8, point.y);
		Assert.Equal(false, r[1]);
		Assert.Contains("NullReferenceException", (string)r[2]);
	}
}
