/*
 * Stand-in for the adapter vendor's native management library (qlco) and its adapter device,
 * neither of which can be had here. Not the vendor's code: it answers the module's calls with
 * the numbers of src/Error.cs and writes small plain-text dump files, so that the cmdlets run.
 * Build: gcc -shared -fPIC -o libqlco.so qlco.c
 */
#include <limits.h>
#include <net/if.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

enum {
    qlco_no_error = 50000,
    qlco_error_file_operation = 50034,
    qlco_error_lib_not_initialized = 50041,
    qlco_error_path_invalid = 55005,
    qlco_error_insuff_buff = 55010
};

static int initialized;

int qlco_initialize(void)
{
    initialized = 1;
    return qlco_no_error;
}

/* Writes <path>/<adapter>_<kind>.dmp and puts its full path into files. */
static int write_dump(const char *adapter, const char *path, char *files, int size, const char *kind)
{
    char dir[PATH_MAX], file[PATH_MAX + NAME_MAX + 2];
    struct stat st;
    FILE *out;

    if (!initialized)
        return qlco_error_lib_not_initialized;
    if (realpath(path, dir) == NULL || stat(dir, &st) != 0 || !S_ISDIR(st.st_mode))
        return qlco_error_path_invalid;
    snprintf(file, sizeof file, "%s/%s_%s.dmp", dir, adapter, kind);
    if ((int)strlen(file) >= size)
        return qlco_error_insuff_buff;
    out = fopen(file, "w");
    if (out == NULL)
        return qlco_error_file_operation;
    fprintf(out, "%s dump of adapter %s\n", kind, adapter);
    fclose(out);
    strcpy(files, file);
    return qlco_no_error;
}

int qlco_get_driver_dump(const char *adapter, const char *path, char *files, int size)
{
    return write_dump(adapter, path, files, size, "driver");
}

/* The adapter's firmware is stopped to be dumped, so an adapter that is up needs a restart. */
int qlco_get_firmware_dump(const char *adapter, const char *path, char *files, int size, int *reboot)
{
    char name[PATH_MAX];
    unsigned int flags = 0;
    FILE *in;
    int ret = write_dump(adapter, path, files, size, "firmware");

    if (ret != qlco_no_error)
        return ret;
    snprintf(name, sizeof name, "/sys/class/net/%s/flags", adapter);
    in = fopen(name, "r");
    if (in != NULL) {
        if (fscanf(in, "%x", &flags) != 1)
            flags = 0;
        fclose(in);
    }
    *reboot = (flags & IFF_UP) != 0;
    return qlco_no_error;
}
