/* Test stand-in for the part of the Windows kernel32 library that reads an executable's resources,
 * which Linux lacks. Mono loads it for kernel32.dll through WizardInstaller.dll.config. The running
 * executable's RT_RCDATA resource 26, the installer's theme zip, is the file that the environment
 * variable THEME_ZIP names. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

static char *resource;
static unsigned int resourceSize;

void *GetModuleHandle(const void *moduleName)
{
    return &resource;
}

void *FindResource(void *module, intptr_t name, intptr_t type)
{
    const char *path = getenv("THEME_ZIP");
    FILE *zip = (name == 26 && type == 10 && path != NULL) ? fopen(path, "rb") : NULL;
    if (zip == NULL)
    {
        return NULL;
    }
    fseek(zip, 0, SEEK_END);
    resourceSize = (unsigned int)ftell(zip);
    rewind(zip);
    resource = malloc(resourceSize);
    resourceSize = (unsigned int)fread(resource, 1, resourceSize, zip);
    fclose(zip);
    return resource;
}

void *LoadResource(void *module, void *resourceInfo)
{
    return resourceInfo;
}

void *LockResource(void *resourceData)
{
    return resourceData;
}

unsigned int SizeofResource(void *module, void *resourceInfo)
{
    return resourceSize;
}
