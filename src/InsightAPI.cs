/*
 * Owns the single process-wide entry point to the native engines. First access to API runs the
 * private constructor, which exports product and version variables, starts the Insight, Spdq and
 * Admin engines, registers the Spdq callbacks, builds the wrappers the properties return and seeds
 * Insight variables; the finalizer shuts the engines down.
 */
using System;
using System.Globalization;
using Telnedex.Extensions;
using Telnedex.Insight.Interop;

namespace Telnedex.Insight.Interop {
  public sealed class InsightAPI : IInsightAPI {

    #region Fields
    /// <summary>
    /// Marked volatile so a thread taking the unlocked fast path in API sees the instance only once
    /// it is fully constructed.
    /// </summary>
    private static volatile InsightAPI instance;
    private static object syncRoot = new Object();
    private static string ProductEnvVar = "STRATAPROD";
    private static string VersionEnvVar = "STRATAVER";
    private InsightVars vars;
    private InsightSTL stl;
    private InsightCMB cmb;
    private InsightJob job;
    private InsightPrinter printer;
    #endregion

    #region Properties

    public static IInsightAPI API {
      get {
        // Double-checked lock: the inner test stops two threads that both saw null from each
        // running the constructor and starting the engines twice.
        if(instance == null) {
          lock(syncRoot) {
            if(instance == null) {
              instance = new InsightAPI();
            }
          }
        }
        return instance;
      }
    } // IInsightAPI

    public IInsightVars Vars {
      get { return vars; }
    }

    public IInsightSTL STL {
      get { return stl; }
    }

    public IInsightCMB CMB {
      get { return cmb; }
    }

    public IInsightJob Job {
      get { return job; }
    }

    public IInsightPrinter Printer {
      get { return printer; }
    }

    /// <summary>
    /// This is shared static state: setting it here changes the culture SpdqProgress uses to decode
    /// every later progress message, for all callers.
    /// </summary>
    public CultureInfo UICulture {
      get { return SpdqProgress.UICulture; }
      set { SpdqProgress.UICulture = value; }
    }
    #endregion

    #region Functions

    private InsightAPI() {
      // For PackSaver to work, need to set "STRATAPROD" environment variable.
      Environment.SetEnvironmentVariable(
        InsightAPI.ProductEnvVar, APIStaticVars.Product, EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable(
        InsightAPI.VersionEnvVar, APIStaticVars.Version, EnvironmentVariableTarget.Process);
      // Arguments go to each engine's main in argc/argv style, the count then the array, with the
      // program name first.
      string[] loadInsight = new string[] { "insight"
        , "-nographics"
        , "-nogl"
        , "-interop"
        , "-applicationName", APIStaticVars.Product 
      };
      InsightInvoker.Instance.Invoke(
        (APIDelegates.MainDelegate)InsightInterop.insightMain,
        loadInsight.Length, loadInsight);

      string[] loadSpdq = new string[] {"spdq"
        , "-nographics"
        , "-interop"
      };
      SpdqInvoker.Instance.Invoke(
        (APIDelegates.MainDelegate)SpdqInterop.spdqMain,
        loadSpdq.Length, loadSpdq);

      string[] loadAdmin = new string[] {"admin"
        , "-nographics"
        , "-interop"
      };
      AdminInvoker.Instance.Invoke(
        (APIDelegates.MainDelegate)AdminInterop.adminMain,
        loadAdmin.Length, loadAdmin);

      // Runs SpdqProgress's static constructor now, after spdqMain, so the progress and interrupt
      // callbacks are registered at startup rather than on first use of that class.
      SpdqProgress.ForceInit();

      vars = new InsightVars();
      stl = new InsightSTL();
      cmb = new InsightCMB();
      job = new InsightJob();
      printer = new InsightPrinter();
      SetDefaultVariableValues();
    }

    /// <summary>
    /// Runs last, once insightMain has loaded the Insight engine.
    /// </summary>
    private void SetDefaultVariableValues() {
      InteropHelper.PutInsightString("calledByLauncher", "true");
      InteropHelper.PutInsightStringGlobal("checkStlSize", "true");
      InteropHelper.PutInsightStringGlobal("autoSilentStlUnits", "true");
    }

    ~InsightAPI() {
      // An engine that has hit a fatal error is not called again. Otherwise the Insight and Spdq
      // engines are cleaned up before they exit; the Admin engine has no exit entry point.
      if(!InsightInvoker.Instance.FatalError) {
        InteropHelper.InsightShutdown();
        InsightInterop.insightExit();
      }
      if(!SpdqInvoker.Instance.FatalError) {
        InteropHelper.SpdqShutdown();
        SpdqInterop.spdqExit();
      }
    }
    #endregion
  }
}
