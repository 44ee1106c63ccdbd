/*
 * Output to the console is redirected so that the lines printed by test01 and its test02 over
 * three frames can be compared in order. The finally block restores the console even when a frame
 * throws.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CoroutineTests : SceneTest
{
    [Fact]
    public void NestedCoroutinesLogInOrder()
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            test01 test = Add<test01>("test01");
            test.test = Add<test02>("test02");
            RunFrames(3);
        }
        finally
        {
            Console.SetOut(console);
        }

        // The last empty entry comes from the newline that ends the final printed line.
        Assert.Equal(
            new[] { "test  - start ", "test 01 - start ", "loadmoney test started", "loadmoney test finished", "test 01 - finish", "test - end ", "" },
            log.ToString().Split(Environment.NewLine));
    }
}
