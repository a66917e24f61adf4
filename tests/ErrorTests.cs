/*
 * Tests how engine errors turn into exceptions. A message that is not in "file:line:" form gives
 * UnmErrorMsgException. The "file:line:" form gives UnmErrorException. A message ending in
 * "(filename)" gives UnmFileErrorException. After each error, the engine must still answer.
 */
using Xunit;

namespace Telnedex.Insight.Interop.Tests {
  public class ErrorTests {

    [Fact]
    public void EngineErrorsBecomeExceptionsAndAreCleared() {
      IInsightAPI api = InsightAPI.API;

      UnmErrorMsgException msgError = Assert.Throws<UnmErrorMsgException>(
        () => InteropHelper.DoInsightCommand("noSuchCommand 1"));
      // The message has no file:line prefix, so it stays as the engine wrote it, and TclStack
      // holds errorInfo, which names the failing command.
      Assert.Equal("invalid command name \"noSuchCommand\"", msgError.Message);
      Assert.Equal("Insight.dll", msgError.Source);
      Assert.Contains("noSuchCommand 1", msgError.TclStack);

      UnmErrorException varError = Assert.Throws<UnmErrorException>(
        () => InteropHelper.GetSpdqString("noSuchVariable"));
      // "engine.c:N: …" is parsed into SourceFile and SourceLineNumber, and Source is set to the
      // engine's DLL name.
      Assert.Equal("engine.c", varError.SourceFile);
      Assert.True(varError.SourceLineNumber > 0);
      Assert.EndsWith(": can't read \"noSuchVariable\": no such variable", varError.Message);
      Assert.Equal("Spdqdll.dll", varError.Source);
      // This read succeeds only because the earlier error was cleared with clearError.
      Assert.Equal("spdq -nographics -interop", InteropHelper.GetSpdqString("argv"));

      UnmFileErrorException fileError = Assert.Throws<UnmFileErrorException>(
        () => api.CMB.GetCmbInfo("missing.cmb", out _, out _, out _, out _, out _, out _, out _
          , out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _
          , out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _
          , out _, out _, out _, out _));
      // The name in the final parentheses becomes FileErrorFilename.
      Assert.Equal("missing.cmb", fileError.FileErrorFilename);
      Assert.Equal("engine.c", fileError.SourceFile);
      Assert.Equal("true", InteropHelper.GetInsightString("calledByLauncher"));
    }

    [Fact]
    public void BadResultsAndStatesGiveInteropExceptions() {
      // A result equal to the expected one passes silently; any other result throws and keeps both
      // the command and the result.
      InteropBadResultException.CheckResult("confirmModelerSetup dontCheck", "ok", "ok");
      InteropBadResultException e = Assert.Throws<InteropBadResultException>(
        () => InteropBadResultException.CheckResult("confirmModelerSetup dontCheck", "failed", "ok"));
      Assert.Equal("confirmModelerSetup dontCheck", e.Command);
      Assert.Equal("failed", e.CmdResult);
      Assert.Contains("[confirmModelerSetup dontCheck]", e.Message);

      // The message must name the operation, then the states it needs, then the current state, in
      // that order.
      string message = InteropOperationStateException.Create("Slice", "Loaded, Ready", "Empty").Message;
      Assert.True(message.IndexOf("Slice") < message.IndexOf("Loaded, Ready")
        && message.IndexOf("Loaded, Ready") < message.IndexOf("Empty"), message);
    }
  }
}
