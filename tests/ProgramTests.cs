/*
 * Drives the program end to end through its real entry point and TCP listener. A collection
 * fixture starts Main on its own thread, connects to port 8887 and waits until the first open form
 * is visible. Tests then send ASCII commands ending in '$' and read the three motor positions back
 * on the form's own thread. Every test shares one running program and its positions, so an orderer
 * keeps the closing test last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;
using WindowsApplication1;

// Runs the program through its entry point once for all tests: its listener stays on port 8887.
public sealed class ProgramFixture : IDisposable {
    private readonly Thread program;
    private TcpClient client;
    internal allmounts Form;

    public ProgramFixture() {
        // Windows Forms controls need a single-threaded apartment, so the program gets an STA
        // thread of its own while the constructor polls.
        program = new Thread(() => WindowsApplication1.My.MyApplication.Main(new string[0]));
        program.SetApartmentState(ApartmentState.STA);
        program.Start();
        Until(() => {
            // Connecting fails until the listener is up, so each refusal is swallowed and retried
            // on the next poll.
            try { client = new TcpClient("127.0.0.1", 8887); } catch (SocketException) { }
            return client != null;
        });
        Until(() => WindowsApplication1.My.MyProject.Application.OpenForms.Count > 0);
        Form = (allmounts)WindowsApplication1.My.MyProject.Application.OpenForms[0];
        Until(() => Form.Visible);
    }

    /// <summary>
    /// Polls every 100 ms and fails the calling test through Assert once 20 seconds pass without
    /// the condition holding.
    /// </summary>
    public static void Until(Func<bool> done) {
        var clock = Stopwatch.StartNew();
        while (!done()) {
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "timed out");
            Thread.Sleep(100);
        }
    }

    public void Send(string command) {
        byte[] bytes = Encoding.ASCII.GetBytes(command);
        client.GetStream().Write(bytes, 0, bytes.Length);
    }

    public float[] Positions() {
        // The form's controls belong to the program thread, so the reads are marshalled there;
        // index 0, 1 and 2 match MOVEVERT, MOVEROT and MOVEHOR.
        return (float[])Form.Invoke(new Func<float[]>(() => {
            float v = 0, r = 0, h = 0;
            Form.GetVDel(ref v);
            Form.GetRDel(ref r);
            Form.GetHDel(ref h);
            return new[] { v, r, h };
        }));
    }

    public bool CloseAndWait() {
        Form.Invoke(new Action(Form.Close));
        // Join gives false if the program thread is still running after 20 seconds.
        return program.Join(TimeSpan.FromSeconds(20));
    }

    public void Dispose() {
        client.Close();
    }
}

// The program starts once, so its tests run in the order they are declared: closing it comes last.
public class DeclarationOrderer : ITestCaseOrderer {
    public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase {
        // Within one class, method metadata tokens rise in declaration order.
        return testCases.OrderBy(test => test.TestMethod.Method.ToRuntimeMethod().MetadataToken);
    }
}

[CollectionDefinition("program")]
public class ProgramCollection : ICollectionFixture<ProgramFixture> {
}

[Collection("program")]
[TestCaseOrderer("DeclarationOrderer", "Program.Tests")]
public class ProgramTests {
    private readonly ProgramFixture program;

    public ProgramTests(ProgramFixture program) {
        this.program = program;
    }

    [Fact]
    public void StartOpensTheFormWithItsThreeStartedMotors() {
        Assert.Equal(3, program.Form.Controls.Count);
        Assert.Contains("90826173", program.Form.AxMG17Motor1.Text);
        Assert.Contains("90826172", program.Form.AxMG17Motor2.Text);
        Assert.Contains("45824327", program.Form.AxMG17Motor3.Text);
    }

    [Theory]
    [InlineData("MOVEVERT 12.5$", 0, 12.5f)]
    [InlineData("MOVEROT 45$", 1, 45f)]
    [InlineData("MOVEHOR -3.25$", 2, -3.25f)]
    public void MoveCommandMovesOnlyItsOwnMotor(string command, int motor, float position) {
        float[] expected = program.Positions();
        // For example, from {0, 0, 0}, "MOVEROT 45$" must give exactly {0, 45, 0}.
        expected[motor] = position;
        program.Send(command);
        ProgramFixture.Until(() => program.Positions()[motor] == position);
        Assert.Equal(expected, program.Positions());
    }

    [Fact]
    public void CommandsSplitOrJoinedInTheStreamAreEachCarriedOut() {
        float[] before = program.Positions();
        program.Send("MOVEVERT 2");
        // Positions unchanged after the pause show that no command runs until its '$' arrives.
        Thread.Sleep(1500);
        Assert.Equal(before, program.Positions());
        program.Send(".5$");
        ProgramFixture.Until(() => program.Positions()[0] == 2.5f);
        program.Send("MOVEROT 7$MOVEHOR 8$");
        ProgramFixture.Until(() => program.Positions().SequenceEqual(new[] { 2.5f, 7f, 8f }));
    }

    [Fact]
    public void BadCommandsMoveNothing() {
        float[] before = program.Positions();
        foreach (string command in new[] { "MOVEHOR abc$", "MOVEVERT NaN$", "MOVEVERT$" }) {
            program.Send(command);
            Thread.Sleep(1500);
            Assert.Equal(before, program.Positions());
        }
        // A value one above the current one is always a visible move, showing the program still
        // obeys commands after the bad ones.
        float next = before[0] + 1;
        program.Send("MOVEVERT " + next + "$");
        ProgramFixture.Until(() => program.Positions()[0] == next);
    }

    [Fact]
    public void ClosingTheWindowEndsTheProgram() {
        Assert.True(program.CloseAndWait());
    }
}
