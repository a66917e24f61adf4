/*
 * Turns plain calls into text commands and variable reads for the Insight, Spdq and Admin engines.
 * Each method routes through its engine's invoker singleton, passing a StringBuilder and its
 * capacity for the reply, or null and 0 when no reply is wanted. The typed getters parse the
 * returned text, and the shutdown methods send cleanup commands while swallowing any exception.
 */
using System;
using System.Globalization;
using System.Text;
using Telnedex.Insight;

namespace Telnedex.Insight.Interop {

  internal static class InteropHelper {

    internal static string DoInsightCommand(string command) {
      // Replies go into a 200-character buffer whose capacity is passed as the limit;
      // DoLongInsightCommand uses 1024 for longer replies.
      StringBuilder ret = new StringBuilder(200);
      InsightInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)InsightInterop.doInsightCmd,
        command, ret, ret.Capacity);
      return ret.ToString();
    }

    internal static bool DoInsightCommandBool(string command) {
      // Any reply other than true in any letter case, including an empty one, gives false.
      return DoInsightCommand(command).ToLower() == "true";
    }

    internal static float DoInsightCommandFloat(string command) {
      // Parsed with the invariant culture, so "2.5" reads as 2.5 whatever the thread culture; text
      // that is not a number throws FormatException.
      return float.Parse(DoInsightCommand(command).ToLower(), CultureInfo.InvariantCulture);
    }

    internal static string DoLongInsightCommand(string command) {
      StringBuilder ret = new StringBuilder(1024);
      InsightInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)InsightInterop.doInsightCmd,
        command, ret, ret.Capacity);
      return ret.ToString();
    }

    internal static string DoSpdqCommand(string command) {
      // Clears any interrupt left from an earlier SetInterrupt, so it cannot stop this new Spdq
      // command.
      SpdqProgress.ClearInterrupt();
      StringBuilder ret = new StringBuilder(200);
      SpdqInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)SpdqInterop.doSpdqCmd,
        command, ret, ret.Capacity);
      return ret.ToString();
    }

    internal static string DoAdminCommand(string command) {
      StringBuilder ret = new StringBuilder(200);
      AdminInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)AdminInterop.doAdminCmd,
        command, ret, ret.Capacity);
      return ret.ToString();
    }

    internal static float GetInsightFloat(string varName) {
      return float.Parse(GetInsightString(varName), CultureInfo.InvariantCulture);
    }

    internal static int GetInsightInt(string varName) {
      // Throws FormatException on an empty or non-integer value.
      return int.Parse(GetInsightString(varName), CultureInfo.InvariantCulture);
    }

    internal static bool GetInsightBool(string varName) {
      return GetInsightString(varName).ToLower() == "true";
    }

    internal static string GetInsightString(string varName) {
      // Variable reads use a 512-character buffer.
      StringBuilder ret = new StringBuilder(512);
      InsightInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)InsightInterop.getInsightString,
        varName, ret, ret.Capacity);
      return ret.ToString();
    }

    internal static string GetSpdqString(string varName) {
      StringBuilder ret = new StringBuilder(512);
      SpdqInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)SpdqInterop.getSpdqString,
        varName, ret, ret.Capacity);
      return ret.ToString();
    }

    internal static string GetAdminString(string varName) {
      StringBuilder ret = new StringBuilder(512);
      AdminInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)AdminInterop.getAdminString,
        varName, ret, ret.Capacity);
      return ret.ToString();
    }

    internal static void InsightShutdown() {
      // Both commands run in order; if either throws, the rest is skipped and the exception is
      // dropped, so shutdown never fails the finalizer.
      try {
        // Close any opened .job file and related handles.
        InsightInvoker.Instance.Invoke((APIDelegates.CommandResultDelegate)InsightInterop.doInsightCmd,
          "fileCloseJob true", null, 0);
        // Delete scratch files.
        InsightInvoker.Instance.Invoke((APIDelegates.CommandResultDelegate)InsightInterop.doInsightCmd,
          "cleanupScratchFiles", null, 0);
      } catch {
        // Maybe does not use InteropInvoker (DLL already unloaded).
      }
    }

    internal static void PutInsightFloat(string varName, float value) {
      // Invariant formatting keeps the decimal point, so 0.5 is sent as setVar name 0.5.
      string command = String.Format("setVar {0} {1}",
        varName, value.ToString(CultureInfo.InvariantCulture));
      InsightInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)InsightInterop.doInsightCmd,
        command, null, 0);
    }

    internal static void PutInsightString(string varName, string value) {
      // The value is wrapped in braces so it is sent as one argument; a value of true becomes
      // setVar name {true}.
      string command = String.Format("setVar {0} {{{1}}}",
        varName, value);
      InsightInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)InsightInterop.doInsightCmd,
        command, null, 0);
    }

    internal static void PutInsightStringGlobal(string varName, string value) {
      // Globals are set with setGlobal and the value in double quotes instead of braces.
      string command = String.Format("setGlobal {0} \"{1}\"",
        varName, value);
      InsightInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)InsightInterop.doInsightCmd,
        command, null, 0);
    }

    internal static void PutSpdqString(string varName, string value) {
      string command = String.Format("setVar {0} {{{1}}}",
        varName, value);
      SpdqInvoker.Instance.Invoke(
        (APIDelegates.CommandResultDelegate)SpdqInterop.doSpdqCmd,
        command, null, 0);
    }

    internal static void RereadDefFiles() {
      // The setup check must reply exactly ok; any other reply is thrown as
      // InteropBadResultException carrying the command and the reply.
      string result = DoInsightCommand("confirmModelerSetup dontCheck");
      if(result != "ok") {
        throw InteropBadResultException.Create("confirmModelerSetup dontCheck", result);
      }
    }

    internal static void SpdqShutdown() {
      // As with InsightShutdown, the two cleanup commands run in order and any failure is
      // swallowed.
      try {
        SpdqInvoker.Instance.Invoke((APIDelegates.CommandResultDelegate)SpdqInterop.doSpdqCmd,
        "cleanupTempDir", null, 0);
        SpdqInvoker.Instance.Invoke((APIDelegates.CommandResultDelegate)SpdqInterop.doSpdqCmd,
          "cleanupTempFiles", null, 0);
      } catch {
        // Maybe does not use InteropInvoker (DLL already unloaded).
      }
    }
  }
}
