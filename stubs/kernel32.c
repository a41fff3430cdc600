/*
 * Stand-in for the one Kernel32.dll call that iBtAudioSdkImports makes: SetDllDirectory, which
 * on Windows adds the SDK's folder to the DLL search path. Here the SDK stand-in sits beside the
 * library, so there is no search path to change: it takes NULL or a path and returns TRUE.
 */

int SetDllDirectory(const char *path)
{
    (void)path;
    return 1;
}
