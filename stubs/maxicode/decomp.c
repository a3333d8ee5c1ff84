/* Stand-in for decomp.dll, the MaxiCode decompressor that 019's CDecompress calls (see
   maxicode.h): decompress_BuildAll takes the message apart into its fields, checking its header,
   formats and ending, and writes it back out into the caller's buffer. Without a mode set, the
   mode is the one the postal code fits. In test mode each message is also appended to testdec.txt
   in the directory given to Initialize. */
#include "maxicode.h"

#define TEST_FILE "testdec.txt"

int decompress_Initialize(const char *directoryPtr, unsigned short dirLen, void *workSpace, unsigned short length)
{
    return mc_initialize(directoryPtr, dirLen, workSpace, length);
}

int decompress_ShutDown(void *workSpace)
{
    return mc_shutdown(workSpace);
}

int decompress_SetMode(unsigned short mode, void *workSpace)
{
    return mc_set_mode(mode, workSpace);
}

int decompress_TestEnable(void *workSpace)
{
    return mc_test_enable(workSpace, TEST_FILE, MC_FAILED_TEST_DECODE_FILE_OPEN);
}

int decompress_TestSuspend(void *workSpace)
{
    return mc_test_suspend(workSpace, 1);
}

int decompress_TestResume(void *workSpace)
{
    return mc_test_suspend(workSpace, 0);
}

/* dstLength is an out parameter, but the caller sets it to the destination's capacity before the
   call, and that is the room the message may take. */
int decompress_BuildAll(const char *srcPtr, unsigned short srcLength, char *dstPtr, unsigned short *dstLength, void *workSpace)
{
    mc_workspace *w = mc_workspace_of(workSpace);
    unsigned short mode;
    int err;
    if (w == NULL)
        return mc_result(MC_FAILED_INVALID_WORKSPACE, dstPtr, dstLength);
    err = mc_parse(w, srcPtr, srcLength);
    if (err != MC_SUCCESS)
        return mc_result(err, dstPtr, dstLength);
    mode = w->mode;
    if (mode == 0 && (w->mode = (unsigned short)mc_mode_of(w->field[MC_POSTAL_CODE])) == 0)
        return mc_result(MC_UNABLE_TO_DETERMINE_MODE, dstPtr, dstLength);
    err = mc_build(w, dstPtr, dstLength, TEST_FILE, MC_FAILED_TEST_DECODE_FILE_OPEN);
    w->mode = mode;
    return mc_result(err, dstPtr, dstLength);
}
