/* Stand-in for the MaxiCode libraries compress.dll and decomp.dll that 019 (FENRONO.TALVERIA.MaxiCode)
   calls, which cannot be had: the part both share. They keep their state in the caller's workspace,
   take the fields of the structured carrier message (ANSI MH10.8.3, "[)>" RS "01" GS "96" ... RS EOT)
   and build that message; they do not compress it. Built with gcc into libcompress.so and
   libdecomp.so, which Mono loads for "compress.dll" and "decomp.dll" from beside the assembly. */
#ifndef MAXICODE_H
#define MAXICODE_H

#include <stddef.h>

/* compress_ErrCode values of 019's PublicDefinitions.cs. */
enum {
    MC_SUCCESS = 0,
    MC_FAILED_INVALID_WORKSPACE = 1,
    MC_VARIABLE_OUT_OF_ORDER = 2,
    MC_FAILED_INVALID_DIRECTORY = 3,
    MC_FAILED_INVALID_MODE = 4,
    MC_FAILED_INVALID_POSTAL_CODE = 5,
    MC_FAILED_INVALID_COUNTRY_CODE = 6,
    MC_FAILED_INVALID_CLASS_OF_SERVICE = 7,
    MC_NOT_READY_TO_BUILD = 22,
    MC_DATA_AREA_TOO_SMALL = 24,
    MC_WORKSPACE_TOO_SMALL = 26,
    MC_INVALID_MESSAGE_HEADER = 30,
    MC_UNABLE_TO_DETERMINE_MODE = 31,
    MC_INTERNAL_MAPPING_ERROR = 34,
    MC_UNSUPPORTED_VERSION = 35,
    MC_INVALID_FORMAT01_HEADER = 44,
    MC_INVALID_FORMAT05_HEADER = 45,
    MC_INVALID_MESSAGE_ENDING = 46,
    MC_FAILED_TEST_ENCODE_FILE_OPEN = 52,
    MC_FAILED_TEST_DECODE_FILE_OPEN = 53,
    MC_NOT_IN_TEST_MODE = 56
};

/* compress_ANSI_INTERFACE_TYPES tags of 019's PublicDefinitions.cs. */
enum {
    MC_INTERFACE_START = 0,
    MC_SET_MODE = 2,
    MC_POSTAL_CODE = 5,
    MC_COUNTRY_CODE = 6,
    MC_CLASS_OF_SERVICE = 7,
    MC_TRACKING_NUMBER = 8,
    MC_SHIP_TO_STATE = 18,
    MC_ADDRESS_2 = 21,
    MC_ADDRESS_5 = 24,
    MC_TAGS = 28
};

#define MC_FIELD_SIZE 100

typedef struct {
    unsigned int magic;
    unsigned short mode;
    int test_enabled;
    int test_suspended;
    int last_tag;
    char directory[1024];
    char field[MC_TAGS][MC_FIELD_SIZE];
} mc_workspace;

mc_workspace *mc_workspace_of(void *workSpace);
int mc_initialize(const char *directory, unsigned short dirLen, void *workSpace, unsigned short length);
int mc_shutdown(void *workSpace);
int mc_set_mode(unsigned short mode, void *workSpace);
int mc_test_enable(void *workSpace, const char *file, int openError);
int mc_test_suspend(void *workSpace, int suspend);
int mc_add_value(mc_workspace *w, int tag, const char *data, size_t length);
int mc_parse(mc_workspace *w, const char *src, size_t length);
int mc_mode_of(const char *postalCode);
int mc_result(int err, char *dst, unsigned short *dstLength);
int mc_build(mc_workspace *w, char *dst, unsigned short *dstLength, const char *testFile, int openError);

#endif
