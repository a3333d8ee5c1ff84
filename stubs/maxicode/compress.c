/* Stand-in for compress.dll, the MaxiCode compressor that 019's CCompress and the DALSALOR label
   code call (see maxicode.h): fields go into the workspace through compress_AddValue, or a whole
   message through compress_ANSI_StringBuildAll, and the Build calls write the message into the
   caller's buffer. The city/state/ZIP compression flag is taken and has no effect, as nothing is
   compressed here. In test mode each message is also appended to testenc.txt in the directory
   given to Initialize. */
#include "maxicode.h"

#define TEST_FILE "testenc.txt"

int compress_Initialize(const char *directoryPtr, unsigned short dirLen, void *workSpace, unsigned short length)
{
    return mc_initialize(directoryPtr, dirLen, workSpace, length);
}

/* The stand-in keeps no file open, so this is Initialize. */
int compress_InitializeLimitFileHandles(const char *directoryPtr, unsigned short dirLen, void *workSpace, unsigned short length)
{
    return mc_initialize(directoryPtr, dirLen, workSpace, length);
}

int compress_ShutDown(void *workSpace)
{
    return mc_shutdown(workSpace);
}

int compress_SetMode(unsigned short mode, void *workSpace)
{
    return mc_set_mode(mode, workSpace);
}

int compress_TestEnable(void *workSpace)
{
    return mc_test_enable(workSpace, TEST_FILE, MC_FAILED_TEST_ENCODE_FILE_OPEN);
}

int compress_TestSuspend(void *workSpace)
{
    return mc_test_suspend(workSpace, 1);
}

int compress_TestResume(void *workSpace)
{
    return mc_test_suspend(workSpace, 0);
}

int compress_AddValue(int type, unsigned short length, const char *dataPtr, void *workSpace)
{
    mc_workspace *w = mc_workspace_of(workSpace);
    if (w == NULL)
        return MC_FAILED_INVALID_WORKSPACE;
    return mc_add_value(w, type, dataPtr, length);
}

int compress_BuildAll(char *dataPtr, unsigned short *datalen, int cityStateZipCompressionFlag, void *workSpace)
{
    mc_workspace *w = mc_workspace_of(workSpace);
    if (w == NULL)
        return mc_result(MC_FAILED_INVALID_WORKSPACE, dataPtr, datalen);
    return mc_result(mc_build(w, dataPtr, datalen, TEST_FILE, MC_FAILED_TEST_ENCODE_FILE_OPEN), dataPtr, datalen);
}

int compress_Build(char *dataPtr, unsigned short *datalen, int cityStateZipCompressionFlag, void *workSpace)
{
    return compress_BuildAll(dataPtr, datalen, cityStateZipCompressionFlag, workSpace);
}

/* Takes the message in srcPtr apart into fields and builds it again for the mode that is set. */
int compress_ANSI_StringBuildAll(const char *srcPtr, unsigned short srcLength, char *dstPtr, unsigned short *dstLength,
                                 int cityStateZipCompressionFlag, void *workSpace)
{
    mc_workspace *w = mc_workspace_of(workSpace);
    int err;
    if (w == NULL)
        return mc_result(MC_FAILED_INVALID_WORKSPACE, dstPtr, dstLength);
    err = mc_parse(w, srcPtr, srcLength);
    if (err != MC_SUCCESS)
        return mc_result(err, dstPtr, dstLength);
    return compress_BuildAll(dstPtr, dstLength, cityStateZipCompressionFlag, workSpace);
}
