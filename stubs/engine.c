/* Stand-in engines: NOT the real Insight.dll, Spdqdll.dll and admin engine, which cannot be had
   here. This one plain C file is built by gcc (stubs/Engines.targets) into all three libraries, and
   each built file keeps its own state. It keeps the engines' text protocol and does just enough of
   their work for the wrapper's jobs: variables, errors in errorMsg/errorInfo, a box-shaped STL part
   and envelope, AddCmb with progress, and getCmbInfo on the text format of stubs/sample.cmb. */
#include <math.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_VARS 64
#define MAX_WORDS 8
#define ERR_SIZE 1024

typedef void (*progress_handler)(int percentage, const char *message);
typedef int (*interrupt_handler)(void);

static char *names[MAX_VARS], *values[MAX_VARS];
static int numVars;
static char errorMsg[ERR_SIZE], errorInfo[ERR_SIZE];
static progress_handler progress;
static interrupt_handler interrupted;

static void copy_text(char *to, int size, const char *text) {
  if(to == NULL || size <= 0) return;
  strncpy(to, text, size - 1);
  to[size - 1] = '\0';
}

/* Records an error as the engines do: the message, and a stack naming the command. */
static void fail(const char *command, const char *format, ...) {
  va_list args;
  va_start(args, format);
  vsnprintf(errorMsg, ERR_SIZE, format, args);
  va_end(args);
  snprintf(errorInfo, ERR_SIZE, "%s\n    while executing\n\"%s\"", errorMsg, command);
}

static int find_var(const char *name) {
  for(int i = 0; i < numVars; i++) {
    if(strcmp(names[i], name) == 0) return i;
  }
  return -1;
}

static const char *var_or(const char *name, const char *fallback) {
  int i = find_var(name);
  return i < 0 ? fallback : values[i];
}

static void set_var(const char *name, const char *value) {
  int i = find_var(name);
  if(i < 0) {
    if(numVars == MAX_VARS) return;
    i = numVars++;
    names[i] = strdup(name);
  } else {
    free(values[i]);
  }
  values[i] = strdup(value);
}

static void start(int argc, char **argv) {
  char line[ERR_SIZE] = "";
  for(int i = 0; i < argc; i++) {
    if(i > 0) strncat(line, " ", sizeof line - strlen(line) - 1);
    strncat(line, argv[i], sizeof line - strlen(line) - 1);
  }
  set_var("argv", line);
}

static void stop(void) {
  for(int i = 0; i < numVars; i++) {
    free(names[i]);
    free(values[i]);
  }
  numVars = 0;
}

/* Splits a command into words; {braces} and "quotes" keep spaces inside one word. */
static int split(char *text, char **words) {
  int count = 0;
  while(*text && count < MAX_WORDS) {
    while(*text == ' ') text++;
    if(!*text) break;
    char close = *text == '{' ? '}' : *text == '"' ? '"' : ' ';
    if(close != ' ') text++;
    words[count++] = text;
    while(*text && *text != close) text++;
    if(*text) *text++ = '\0';
  }
  return count;
}

static void read_box(const char *name, const char *fallback, double box[3]) {
  sscanf(var_or(name, fallback), "%lf %lf %lf", &box[0], &box[1], &box[2]);
}

static int stl_fits(void) {
  double part[3], envelope[3];
  read_box("stlSize", "12 4 2", part);
  read_box("envelopeSize", "10 14 12", envelope);
  for(int i = 0; i < 3; i++) {
    if(part[i] > envelope[i] + 1e-9) return 0;
  }
  return 1;
}

/* Turns the part's box about one axis and keeps the box that holds the turned part. */
static void rotate_stl(const char *command, const char *axis, double degrees) {
  double box[3], angle = degrees * M_PI / 180.0;
  int a = axis[0] == 'x' ? 1 : 0, b = axis[0] == 'z' ? 1 : 2;
  char text[100];
  read_box("stlSize", "12 4 2", box);
  double first = fabs(box[a] * cos(angle)) + fabs(box[b] * sin(angle));
  double second = fabs(box[a] * sin(angle)) + fabs(box[b] * cos(angle));
  box[a] = first;
  box[b] = second;
  snprintf(text, sizeof text, "%g %g %g", box[0], box[1], box[2]);
  set_var("stlSize", text);
  if(strcmp(var_or("checkStlSize", ""), "true") == 0 && !stl_fits()) {
    fail(command, "STL model is oversized for the envelope");
  }
}

static FILE *open_file(const char *command, const char *path) {
  FILE *file = fopen(path, "r");
  if(file == NULL) fail(command, "%s:%d: couldn't open file (%s)", __FILE__, __LINE__, path);
  return file;
}

static void add_cmb(const char *command, const char *id, const char *path) {
  char message[ERR_SIZE], line[ERR_SIZE];
  FILE *file = open_file(command, path);
  if(file == NULL) return;
  fclose(file);
  snprintf(message, sizeof message, "Adding %s", path);
  for(int percentage = 25; percentage <= 100; percentage += 25) {
    if(interrupted != NULL && interrupted()) {
      fail(command, "AddCmb interrupted");
      return;
    }
    if(progress != NULL) progress(percentage, message);
  }
  const char *cmbs = var_or("cmbs", "");
  snprintf(line, sizeof line, "%s%s%s %s", cmbs, *cmbs ? "\n" : "", id, path);
  set_var("cmbs", line);
}

static void do_cmd(const char *command, char *result, int size) {
  char text[ERR_SIZE], *words[MAX_WORDS];
  copy_text(text, sizeof text, command);
  int count = split(text, words);
  const char *reply = "";
  copy_text(result, size, "");
  if(count == 0) return;
  if(strcmp(words[0], "clearError") == 0) {
    errorMsg[0] = errorInfo[0] = '\0';
  } else if((strcmp(words[0], "setVar") == 0 || strcmp(words[0], "setGlobal") == 0) && count == 3) {
    set_var(words[1], words[2]);
  } else if(strcmp(words[0], "rotateSTL") == 0 && count == 3) {
    rotate_stl(command, words[1], atof(words[2]));
  } else if(strcmp(words[0], "StlFitsInEnvelope") == 0) {
    reply = stl_fits() ? "true" : "false";
  } else if(strcmp(words[0], "AddCmb") == 0 && count == 3) {
    add_cmb(command, words[1], words[2]);
  } else if(strcmp(words[0], "fileCloseJob") != 0 && strcmp(words[0], "cleanupScratchFiles") != 0
      && strcmp(words[0], "cleanupTempDir") != 0 && strcmp(words[0], "cleanupTempFiles") != 0) {
    fail(command, "invalid command name \"%s\"", words[0]);
  }
  copy_text(result, size, reply);
}

static void get_string(const char *name, char *result, int size) {
  if(strcmp(name, "errorMsg") == 0 || strcmp(name, "errorInfo") == 0) {
    copy_text(result, size, strcmp(name, "errorMsg") == 0 ? errorMsg : errorInfo);
    return;
  }
  int i = find_var(name);
  copy_text(result, size, i < 0 ? "" : values[i]);
  if(i < 0) fail(name, "%s:%d: can't read \"%s\": no such variable", __FILE__, __LINE__, name);
}

void insightMain(int argc, char **argv) { start(argc, argv); }
void spdqMain(int argc, char **argv) { start(argc, argv); }
void adminMain(int argc, char **argv) { start(argc, argv); }
void insightExit(void) { stop(); }
void spdqExit(void) { stop(); }
void doInsightCmd(const char *command, char *result, int size) { do_cmd(command, result, size); }
void doSpdqCmd(const char *command, char *result, int size) { do_cmd(command, result, size); }
void doAdminCmd(const char *command, char *result, int size) { do_cmd(command, result, size); }
void getInsightString(const char *name, char *result, int size) { get_string(name, result, size); }
void getSpdqString(const char *name, char *result, int size) { get_string(name, result, size); }
void getAdminString(const char *name, char *result, int size) { get_string(name, result, size); }
void SetSpdqProgressCallback(progress_handler handler) { progress = handler; }
void SetSpdqInterruptedCallback(interrupt_handler handler) { interrupted = handler; }

/* A BSTR as Marshal.FreeBSTR frees it: a pointer-sized header ending in the byte length, then
   UTF-16 text and a 0. */
static void *to_bstr(const char *text) {
  size_t length = strlen(text);
  char *block = malloc(sizeof(void *) + 2 * length + 2);
  uint16_t *chars = (uint16_t *)(block + sizeof(void *));
  ((uint32_t *)chars)[-1] = (uint32_t)(2 * length);
  for(size_t i = 0; i <= length; i++) chars[i] = (unsigned char)text[i];
  return chars;
}

static void *grow(void *array, int count, size_t item) {
  return (count & (count - 1)) == 0 && count >= 16 ? realloc(array, 2 * count * item) : array;
}

/* Reads a build file of the stand-in's text format (see stubs/sample.cmb) and works out the
   outline counts, points, bounding box, layers, slice height and part volume from its outlines. */
void getCmbInfo(const char *path, void **packString, char *comment, char *machineType,
    char *partMaterial, char *partTip, char *supportMaterial, char *supportTip, char *buildVersion,
    char *buildMode, char *partBuildStyle, char *guid, double *sliceHeight, int *majorVersion,
    int *minorVersion, int *confidential, double *timeEstimate, double *partVolume,
    double *supportVolume, int *towerType, double *boundingBox, int *numContour,
    int **contourCounts, int *numPts, float **contourPts, int *numLayers, char *color,
    double *xShrink, double *yShrink, double *zShrink, double *xShift, double *yShift,
    double *zShift, char *partTipLabel, char *supportTipLabel, int *errCode) {
  struct { const char *key; char *text; int size; } texts[] = {
    {"comment", comment, 500}, {"machineType", machineType, 100},
    {"partMaterial", partMaterial, 100}, {"partTip", partTip, 100},
    {"supportMaterial", supportMaterial, 100}, {"supportTip", supportTip, 100},
    {"buildVersion", buildVersion, 100}, {"buildMode", buildMode, 100},
    {"partBuildStyle", partBuildStyle, 100}, {"guid", guid, 100}, {"color", color, 100},
    {"partTipLabel", partTipLabel, 100}, {"supportTipLabel", supportTipLabel, 100}};
  struct { const char *key; int *value; } ints[] = {{"majorVersion", majorVersion},
    {"minorVersion", minorVersion}, {"confidential", confidential}, {"towerType", towerType}};
  struct { const char *key; double *value; } doubles[] = {{"timeEstimate", timeEstimate},
    {"supportVolume", supportVolume}, {"xShrink", xShrink}, {"yShrink", yShrink},
    {"zShrink", zShrink}, {"xShift", xShift}, {"yShift", yShift}, {"zShift", zShift}};
  char line[4096], command[ERR_SIZE];
  double area = 0, z = 0, lastZ = 0;
  *packString = NULL;
  *contourCounts = NULL;
  *contourPts = NULL;
  *sliceHeight = *timeEstimate = *partVolume = *supportVolume = 0;
  *majorVersion = *minorVersion = *numContour = *numPts = *numLayers = 0;
  *errCode = 1;
  snprintf(command, sizeof command, "getCmbInfo %s", path);
  FILE *file = open_file(command, path);
  if(file == NULL) return;
  size_t packLength = 0, packSize = 4096;
  char *pack = malloc(packSize);
  pack[0] = '\0';
  *contourCounts = malloc(16 * sizeof(int));
  *contourPts = malloc(16 * 2 * sizeof(float));
  while(fgets(line, sizeof line, file) != NULL) {
    size_t length = strlen(line);
    if(packLength + length + 1 > packSize) pack = realloc(pack, packSize = 2 * (packLength + length + 1));
    memcpy(pack + packLength, line, length + 1);
    packLength += length;
    line[strcspn(line, "\r\n")] = '\0';
    char *value = strchr(line, ' ');
    if(line[0] == '#' || value == NULL) continue;
    *value++ = '\0';
    for(size_t i = 0; i < sizeof texts / sizeof texts[0]; i++) {
      if(strcmp(line, texts[i].key) == 0) copy_text(texts[i].text, texts[i].size, value);
    }
    for(size_t i = 0; i < sizeof ints / sizeof ints[0]; i++) {
      if(strcmp(line, ints[i].key) == 0) *ints[i].value = atoi(value);
    }
    for(size_t i = 0; i < sizeof doubles / sizeof doubles[0]; i++) {
      if(strcmp(line, doubles[i].key) == 0) *doubles[i].value = atof(value);
    }
    if(strcmp(line, "layer") == 0) {
      z = atof(value);
      *sliceHeight = z - lastZ;
      lastZ = z;
      (*numLayers)++;
    } else if(strcmp(line, "contour") == 0) {
      int first = *numPts, count = 0, used;
      float x, y;
      while(sscanf(value, "%f %f%n", &x, &y, &used) == 2) {
        value += used;
        *contourPts = grow(*contourPts, *numPts, 2 * sizeof(float));
        (*contourPts)[2 * *numPts] = x;
        (*contourPts)[2 * *numPts + 1] = y;
        double point[3] = {x, y, z};
        for(int k = 0; k < 3; k++) {
          if(*numPts == 0 || point[k] < boundingBox[k]) boundingBox[k] = point[k];
          if(*numPts == 0 || point[k] > boundingBox[3 + k]) boundingBox[3 + k] = point[k];
        }
        (*numPts)++;
        count++;
      }
      float *points = *contourPts + 2 * first;
      double twiceArea = 0;
      for(int j = 0; j < count; j++) {
        int next = (j + 1) % count;
        twiceArea += points[2 * j] * points[2 * next + 1] - points[2 * next] * points[2 * j + 1];
      }
      area += fabs(twiceArea) / 2;
      *contourCounts = grow(*contourCounts, *numContour, sizeof(int));
      (*contourCounts)[(*numContour)++] = count;
    }
  }
  fclose(file);
  *partVolume = area * *sliceHeight;
  *packString = to_bstr(pack);
  free(pack);
  *errCode = 0;
}
