/*
 * Runs one session through the shared API object, in a fixed order. It checks the STL envelope
 * before and after a 90-degree turn about Z. It then adds the build file named by the first
 * argument and reads and prints a few of its details. Last, it fills the display unit table and
 * converts an internal length and the file's part volume for display. The table must be set before
 * InternalToDisplay runs, because that call looks up each value type's unit in it.
 */
using System;
using System.Collections.Generic;
using Telnedex.Insight.Interop;
using Telnedex.Units;

// Starts the engines, turns the loaded STL, adds the CMB file given on the command line, prints its
// details and converts a length and a volume for display.
IInsightAPI api = InsightAPI.API;
// StlFitsInEnvelope gives its answer as text; the tests see "false" or "true".
Console.WriteLine("STL fits in envelope: " + api.STL.StlFitsInEnvelope());
api.STL.RotateSTL(RotationDirections.Z, 90);
Console.WriteLine("After turning 90 degrees about Z: " + api.STL.StlFitsInEnvelope());

// The program needs one command-line argument; without it, args[0] throws IndexOutOfRangeException
// before any file is added.
string path = args[0];
// The second argument is the id the pack lists the file under; the tests find it as an "id path"
// line in the pack engine's cmbs variable.
api.CMB.AddCmb(path, 1);
Console.WriteLine("Added " + path);
// Only the outputs printed below are kept; every other out parameter is discarded with _.
api.CMB.GetCmbInfo(path, out _, out string comment, out PrinterTypes machineType
  , out string partMaterial, out _, out string supportMaterial, out _, out _, out _, out _
  , out _, out double sliceHeight, out int majorVersion, out int minorVersion, out _, out _
  , out double partVolume, out _, out _, out double[,] boundingBox, out int numContour, out _
  , out int numPts, out _, out int numLayers, out _, out _, out _, out _, out _, out _, out _
  , out _, out _, out _);
Console.WriteLine("Comment: {0}; machine: {1}; materials: {2}/{3}; version {4}.{5}",
  comment, machineType, partMaterial, supportMaterial, majorVersion, minorVersion);
Console.WriteLine("{0} layers of {1} in, {2} outlines, {3} points, part volume {4} in^3",
  numLayers, sliceHeight, numContour, numPts, partVolume);
// Row 0 of boundingBox holds the low x, y, z corner and row 1 the high corner; the sample file
// gives (0, 0, 0.01) to (4, 1, 0.02).
Console.WriteLine("Bounding box: ({0}, {1}, {2}) to ({3}, {4}, {5})", boundingBox[0, 0],
  boundingBox[0, 1], boundingBox[0, 2], boundingBox[1, 0], boundingBox[1, 1], boundingBox[1, 2]);

// Each value type needs a unit for both systems, so the conversion works whichever
// InsightUnitSystem is current.
InsightUnits.InsightDisplayUnits = new DisplayUnitTable<InsightUnitTypes>() {
  { InsightUnitTypes.ProgressLengthUnits, new Dictionary<UnitSystems, Unit>() {
    { UnitSystems.Imperial, new Unit("in") }, { UnitSystems.Metric, new Unit("mm") } } },
  { InsightUnitTypes.ProgressVolumeUnits, new Dictionary<UnitSystems, Unit>() {
    { UnitSystems.Imperial, new Unit("in^3") }, { UnitSystems.Metric, new Unit("mm^3") } } }
};
// The 2 is in internal inches: it shows as 50.8 mm under Metric (2 × 25.4) and as 2 in under
// Imperial.
InsightUnits.InternalToDisplay(2, InsightUnitTypes.ProgressLengthUnits, out double length, out string lengthUnits);
// partVolume comes in cubic inches; the sample's 0.045 in^3 shows as 737.41788 mm^3 under Metric.
InsightUnits.InternalToDisplay(partVolume, InsightUnitTypes.ProgressVolumeUnits, out double volume, out string volumeUnits);
Console.WriteLine("2 in = {0} {1}; part volume = {2} {3}", length, lengthUnits, volume, volumeUnits);
