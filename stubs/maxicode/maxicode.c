/* Stand-in for the MaxiCode libraries compress.dll and decomp.dll (see maxicode.h): the workspace,
   the fields, and building and parsing the structured carrier message. */
#include <stdio.h>
#include <string.h>
#include "maxicode.h"

#define RS '\x1e'
#define GS '\x1d'
#define EOT '\x04'
#define MC_MAGIC 0x4d435753u

/* The error for a bad value of each field tag; 0 where the tag is no field of the message. */
static const int field_error[MC_TAGS] = {
    [5] = 5, [6] = 6, [7] = 7, [8] = 8, [9] = 41, [10] = 9, [11] = 10, [12] = 11, [13] = 12,
    [14] = 13, [15] = 14, [16] = 15, [17] = 16, [18] = 17, [21] = 18, [22] = 19, [23] = 20, [24] = 21
};

mc_workspace *mc_workspace_of(void *workSpace)
{
    mc_workspace *w = workSpace;
    return w != NULL && w->magic == MC_MAGIC ? w : NULL;
}

int mc_initialize(const char *directory, unsigned short dirLen, void *workSpace, unsigned short length)
{
    mc_workspace *w = workSpace;
    size_t n;
    if (w == NULL)
        return MC_FAILED_INVALID_WORKSPACE;
    if (length < sizeof(mc_workspace))
        return MC_WORKSPACE_TOO_SMALL;
    n = directory == NULL ? 0 : strnlen(directory, dirLen);
    if (n == 0 || n >= sizeof(w->directory))
        return MC_FAILED_INVALID_DIRECTORY;
    memset(w, 0, sizeof(mc_workspace));
    memcpy(w->directory, directory, n);
    /* The callers give Windows folders ("...\Carrier\"). */
    for (char *c = w->directory; *c; c++)
        if (*c == '\\')
            *c = '/';
    w->magic = MC_MAGIC;
    return MC_SUCCESS;
}

int mc_shutdown(void *workSpace)
{
    mc_workspace *w = mc_workspace_of(workSpace);
    if (w == NULL)
        return MC_FAILED_INVALID_WORKSPACE;
    w->magic = 0;
    return MC_SUCCESS;
}

int mc_set_mode(unsigned short mode, void *workSpace)
{
    mc_workspace *w = mc_workspace_of(workSpace);
    if (w == NULL)
        return MC_FAILED_INVALID_WORKSPACE;
    if (mode != 2 && mode != 3)
        return MC_FAILED_INVALID_MODE;
    w->mode = mode;
    return MC_SUCCESS;
}

/* Appends a line to the test file in the workspace's directory; with line NULL it only checks
   that the file can be opened. */
static int test_write(mc_workspace *w, const char *file, int openError, const char *line)
{
    char path[sizeof(w->directory) + 32];
    size_t n = strlen(w->directory);
    FILE *f;
    snprintf(path, sizeof(path), "%s%s%s", w->directory, n > 0 && w->directory[n - 1] == '/' ? "" : "/", file);
    f = fopen(path, "a");
    if (f == NULL)
        return openError;
    if (line != NULL)
        fprintf(f, "%s\n", line);
    fclose(f);
    return MC_SUCCESS;
}

int mc_test_enable(void *workSpace, const char *file, int openError)
{
    mc_workspace *w = mc_workspace_of(workSpace);
    int err;
    if (w == NULL)
        return MC_FAILED_INVALID_WORKSPACE;
    err = test_write(w, file, openError, NULL);
    if (err == MC_SUCCESS) {
        w->test_enabled = 1;
        w->test_suspended = 0;
    }
    return err;
}

int mc_test_suspend(void *workSpace, int suspend)
{
    mc_workspace *w = mc_workspace_of(workSpace);
    if (w == NULL)
        return MC_FAILED_INVALID_WORKSPACE;
    if (!w->test_enabled)
        return MC_NOT_IN_TEST_MODE;
    w->test_suspended = suspend;
    return MC_SUCCESS;
}

/* Tags come in the order of their numbers; INTERFACE_START begins a new record. */
int mc_add_value(mc_workspace *w, int tag, const char *data, size_t length)
{
    size_t n = data == NULL ? 0 : strnlen(data, length);
    if (tag < 0 || tag >= MC_TAGS || tag == 1)
        return MC_INTERNAL_MAPPING_ERROR;
    if (tag == MC_INTERFACE_START) {
        memset(w->field, 0, sizeof(w->field));
        w->last_tag = 0;
        return MC_SUCCESS;
    }
    if (tag < w->last_tag)
        return MC_VARIABLE_OUT_OF_ORDER;
    if (tag == MC_SET_MODE) {
        int err = mc_set_mode(n == 1 ? (unsigned short)(data[0] - '0') : 0, w);
        if (err != MC_SUCCESS)
            return err;
    }
    if (field_error[tag] != 0) {
        if (n >= MC_FIELD_SIZE || (n > 0 && (memchr(data, RS, n) || memchr(data, GS, n) || memchr(data, EOT, n))))
            return field_error[tag];
        if (n > 0)
            memcpy(w->field[tag], data, n);
        w->field[tag][n] = '\0';
    }
    w->last_tag = tag;
    return MC_SUCCESS;
}

/* Reads the GS-separated fields from *p up to RS into the tags first..last. */
static int read_fields(mc_workspace *w, const char **p, const char *end, int first, int last, int overflowError)
{
    int tag = first;
    for (;;) {
        const char *q = *p;
        int err;
        while (q < end && *q != GS && *q != RS)
            q++;
        if (q == end)
            return MC_INVALID_MESSAGE_ENDING;
        if (tag > last)
            return overflowError;
        err = mc_add_value(w, tag++, *p, (size_t)(q - *p));
        if (err != MC_SUCCESS)
            return err;
        *p = q + 1;
        if (*q == RS)
            return MC_SUCCESS;
    }
}

/* Takes a message apart into the workspace's fields. */
int mc_parse(mc_workspace *w, const char *src, size_t length)
{
    const char *p = src;
    const char *end = src + (src == NULL ? 0 : strnlen(src, length));
    int err;
    mc_add_value(w, MC_INTERFACE_START, NULL, 0);
    if (end - p < 4 || memcmp(p, "[)>\x1e", 4) != 0)
        return MC_INVALID_MESSAGE_HEADER;
    p += 4;
    if (end - p < 3 || memcmp(p, "01\x1d", 3) != 0)
        return MC_INVALID_FORMAT01_HEADER;
    p += 3;
    if (end - p < 2 || memcmp(p, "96", 2) != 0)
        return MC_UNSUPPORTED_VERSION;
    p += 2;
    err = read_fields(w, &p, end, MC_POSTAL_CODE, MC_SHIP_TO_STATE, MC_INVALID_FORMAT01_HEADER);
    if (err == MC_SUCCESS && p < end && *p != EOT) {
        if (end - p < 3 || memcmp(p, "05\x1d", 3) != 0)
            return MC_INVALID_FORMAT05_HEADER;
        p += 3;
        err = read_fields(w, &p, end, MC_ADDRESS_2, MC_ADDRESS_5, MC_INVALID_FORMAT05_HEADER);
    }
    if (err == MC_SUCCESS && (p + 1 != end || *p != EOT))
        return MC_INVALID_MESSAGE_ENDING;
    return err;
}

#define DIGITS "0123456789"
#define CODE_SET_A "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 "

static int all_of(const char *s, const char *set)
{
    return strspn(s, set) == strlen(s);
}

/* Mode 2 carries a postal code of up to nine digits, mode 3 one of up to six letters, digits or
   spaces. */
static int fits_mode(const char *postalCode, int mode)
{
    size_t n = strlen(postalCode);
    return n > 0 && (mode == 2 ? n <= 9 && all_of(postalCode, DIGITS) : n <= 6 && all_of(postalCode, CODE_SET_A));
}

/* The mode a postal code fits, 2 before 3; 0 for neither. */
int mc_mode_of(const char *postalCode)
{
    return fits_mode(postalCode, 2) ? 2 : fits_mode(postalCode, 3) ? 3 : 0;
}

/* On a failure nothing is written: the destination is left empty. */
int mc_result(int err, char *dst, unsigned short *dstLength)
{
    if (err != MC_SUCCESS && dst != NULL && dstLength != NULL) {
        dst[0] = '\0';
        *dstLength = 0;
    }
    return err;
}

/* Builds the message from the fields: format 01 (postal code to ship-to state), then format 05
   (ship-to address lines 2 to 5) when one of those is given. The room is *dstLength characters;
   on success *dstLength is the message's length and the record is cleared for the next one. */
int mc_build(mc_workspace *w, char *dst, unsigned short *dstLength, const char *testFile, int openError)
{
    char message[MC_TAGS * MC_FIELD_SIZE + 16];
    char (*f)[MC_FIELD_SIZE] = w->field;
    size_t n;
    int tag;
    if (w->mode == 0 || !*f[MC_POSTAL_CODE] || !*f[MC_COUNTRY_CODE] || !*f[MC_CLASS_OF_SERVICE] || !*f[MC_TRACKING_NUMBER])
        return MC_NOT_READY_TO_BUILD;
    if (!all_of(f[MC_POSTAL_CODE], CODE_SET_A))
        return MC_FAILED_INVALID_POSTAL_CODE;
    if (!fits_mode(f[MC_POSTAL_CODE], w->mode))
        return MC_FAILED_INVALID_MODE;
    if (strlen(f[MC_COUNTRY_CODE]) != 3 || !all_of(f[MC_COUNTRY_CODE], DIGITS))
        return MC_FAILED_INVALID_COUNTRY_CODE;
    if (strlen(f[MC_CLASS_OF_SERVICE]) != 3 || !all_of(f[MC_CLASS_OF_SERVICE], DIGITS))
        return MC_FAILED_INVALID_CLASS_OF_SERVICE;

    n = (size_t)sprintf(message, "[)>%c01%c96", RS, GS);
    for (tag = MC_POSTAL_CODE; tag <= MC_SHIP_TO_STATE; tag++)
        n += (size_t)sprintf(message + n, "%s%c", f[tag], tag < MC_SHIP_TO_STATE ? GS : RS);
    if (*f[21] || *f[22] || *f[23] || *f[24]) {
        n += (size_t)sprintf(message + n, "05%c", GS);
        for (tag = MC_ADDRESS_2; tag <= MC_ADDRESS_5; tag++)
            n += (size_t)sprintf(message + n, "%s%c", f[tag], tag < MC_ADDRESS_5 ? GS : RS);
    }
    message[n++] = EOT;
    message[n] = '\0';

    if (n > *dstLength)
        return MC_DATA_AREA_TOO_SMALL;
    if (w->test_enabled && !w->test_suspended) {
        int err = test_write(w, testFile, openError, message);
        if (err != MC_SUCCESS)
            return err;
    }
    memcpy(dst, message, n + 1);
    *dstLength = (unsigned short)n;
    mc_add_value(w, MC_INTERFACE_START, NULL, 0);
    return MC_SUCCESS;
}
