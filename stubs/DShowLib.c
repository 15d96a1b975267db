/*
 * Stand-in for the library's native half, which is not part of this repository. It holds only the
 * native functions that src/Module.cs, the example and the tests call, so that the managed code
 * can run under Mono on Linux: a low memory arena (every address fits in a 32-bit int, as the
 * managed code stores pointers that way), interlocked counters, narrow and wide strings in their
 * 28-byte layout, wide/narrow conversion, BSTRs, variants, COM error raising and the subtype rule.
 * The build compiles it with gcc into libDShowLib.so.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <limits.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/mman.h>
#include <wchar.h>

void abort(void);

/* One region below 2 GiB, handed out first-fit from an address-ordered free list. */
#define ARENA_SIZE ((size_t)64 << 20)
#define ARENA_LOWEST ((uintptr_t)0x10000000)
#define ARENA_LIMIT ((uintptr_t)0x80000000)

typedef struct block
{
    size_t size;
    struct block *next;
} block;

static block *free_list;
static int arena_mapped;
static pthread_mutex_t arena_lock = PTHREAD_MUTEX_INITIALIZER;

static void arena_map(void)
{
    for (uintptr_t hint = ARENA_LOWEST; hint + ARENA_SIZE <= ARENA_LIMIT; hint += ARENA_SIZE)
    {
        void *region = mmap((void *)hint, ARENA_SIZE, PROT_READ | PROT_WRITE,
                            MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        if (region == MAP_FAILED)
        {
            continue;
        }

        /* A kernel without MAP_FIXED_NOREPLACE takes the address as a hint only. */
        if (region != (void *)hint)
        {
            munmap(region, ARENA_SIZE);
            continue;
        }

        free_list = region;
        free_list->size = ARENA_SIZE;
        free_list->next = NULL;
        arena_mapped = 1;
        return;
    }

    abort();
}

static void *arena_alloc(size_t size)
{
    size_t need = ((size + 15) & ~(size_t)15) + sizeof(block);
    block **link = &free_list;
    block *found;

    pthread_mutex_lock(&arena_lock);
    if (!arena_mapped)
    {
        arena_map();
    }

    while ((found = *link) != NULL && found->size < need)
    {
        link = &found->next;
    }

    if (found != NULL)
    {
        if (found->size - need >= 2 * sizeof(block))
        {
            block *rest = (block *)((char *)found + need);
            rest->size = found->size - need;
            rest->next = found->next;
            found->size = need;
            *link = rest;
        }
        else
        {
            *link = found->next;
        }
    }

    pthread_mutex_unlock(&arena_lock);
    return found != NULL ? found + 1 : NULL;
}

static void arena_free(void *pointer)
{
    block *freed = (block *)pointer - 1;
    block **link = &free_list;

    if (pointer == NULL)
    {
        return;
    }

    pthread_mutex_lock(&arena_lock);
    while (*link != NULL && *link < freed)
    {
        link = &(*link)->next;
    }

    freed->next = *link;
    *link = freed;
    if (freed->next != NULL && (char *)freed + freed->size == (char *)freed->next)
    {
        freed->size += freed->next->size;
        freed->next = freed->next->next;
    }

    if (link != &free_list)
    {
        block *previous = (block *)((char *)link - offsetof(block, next));
        if ((char *)previous + previous->size == (char *)freed)
        {
            previous->size += freed->size;
            previous->next = freed->next;
        }
    }

    pthread_mutex_unlock(&arena_lock);
}

void *new(uint32_t size)
{
    return arena_alloc(size);
}

void delete(void *pointer)
{
    arena_free(pointer);
}

void *Malloc(uint32_t size)
{
    return arena_alloc(size);
}

void FreeMemory(void *pointer)
{
    arena_free(pointer);
}

int32_t InterlockedIncrement(int32_t *value)
{
    return __atomic_add_fetch(value, 1, __ATOMIC_SEQ_CST);
}

int32_t InterlockedDecrement(int32_t *value)
{
    return __atomic_sub_fetch(value, 1, __ATOMIC_SEQ_CST);
}

/* Strings: data pointer at 4, length at 20, capacity at 24, in characters of 1 or 2 bytes. */
#define STRING_DATA(s) (*(uint32_t *)((char *)(s) + 4))
#define STRING_LENGTH(s) (*(uint32_t *)((char *)(s) + 20))
#define STRING_CAPACITY(s) (*(uint32_t *)((char *)(s) + 24))
#define STRING_TEXT(s) ((void *)(uintptr_t)STRING_DATA(s))

static void *string_init(void *self, const void *text, uint32_t length, size_t width)
{
    char *data = arena_alloc((length + 1) * width);
    memcpy(data, text, length * width);
    memset(data + length * width, 0, width);
    memset(self, 0, 28);
    STRING_DATA(self) = (uint32_t)(uintptr_t)data;
    STRING_LENGTH(self) = length;
    STRING_CAPACITY(self) = length;
    return self;
}

static void *string_assign(void *self, const void *text, uint32_t length, size_t width)
{
    void *old = STRING_TEXT(self);
    string_init(self, text, length, width);
    arena_free(old);
    return self;
}

static void string_destroy(void *self)
{
    arena_free(STRING_TEXT(self));
    memset(self, 0, 28);
}

static uint32_t wide_length(const uint16_t *text)
{
    uint32_t length = 0;
    while (text[length] != 0)
    {
        length++;
    }

    return length;
}

void *StringConstructEmpty(void *self)
{
    return string_init(self, "", 0, 1);
}

void *StringConstructCStr(void *self, const char *text)
{
    return string_init(self, text, (uint32_t)strlen(text), 1);
}

void *StringConstructCopy(void *self, const void *other)
{
    return string_init(self, STRING_TEXT(other), STRING_LENGTH(other), 1);
}

void StringDestroy(void *self)
{
    string_destroy(self);
}

char *StringCStr(void *self)
{
    return STRING_TEXT(self);
}

void *StringAssign(void *self, const char *text)
{
    return string_assign(self, text, (uint32_t)strlen(text), 1);
}

uint32_t StringLength(void *self)
{
    return STRING_LENGTH(self);
}

void *WStringConstructEmpty(void *self)
{
    static const uint16_t empty[1];
    return string_init(self, empty, 0, 2);
}

void *WStringConstructCopy(void *self, const void *other)
{
    return string_init(self, STRING_TEXT(other), STRING_LENGTH(other), 2);
}

void WStringDestroy(void *self)
{
    string_destroy(self);
}

uint16_t *WStringCStr(void *self)
{
    return STRING_TEXT(self);
}

void *WStringAssign(void *self, const uint16_t *text)
{
    return string_assign(self, text, wide_length(text), 2);
}

uint32_t WStringLength(void *self)
{
    return STRING_LENGTH(self);
}

/* Conversions on 16-bit wide characters through the C library's current locale. */
uint32_t mbstowcs(uint16_t *dest, const char *src, uint32_t count)
{
    mbstate_t state;
    uint32_t written = 0;

    memset(&state, 0, sizeof state);
    while (written < count)
    {
        wchar_t wide;
        size_t used = mbrtowc(&wide, src, MB_LEN_MAX, &state);
        if (used == (size_t)-1 || used == (size_t)-2 || wide > 0xFFFF)
        {
            return (uint32_t)-1;
        }

        dest[written] = (uint16_t)wide;
        if (used == 0)
        {
            break;
        }

        src += used;
        written++;
    }

    return written;
}

uint32_t wcstombs(char *dest, const uint16_t *src, uint32_t count)
{
    mbstate_t state;
    char buffer[MB_LEN_MAX];
    uint32_t written = 0;

    memset(&state, 0, sizeof state);
    for (;; src++)
    {
        size_t used = wcrtomb(buffer, *src, &state);
        if (used == (size_t)-1)
        {
            return (uint32_t)-1;
        }

        if (written + used > count)
        {
            break;
        }

        memcpy(dest + written, buffer, used);
        if (*src == 0)
        {
            break;
        }

        written += (uint32_t)used;
    }

    return written;
}

/* BSTR: a 4-byte byte length, the characters and a zero; the pointer is to the characters. */
uint16_t *SysAllocString(const uint16_t *text)
{
    uint32_t length;
    uint32_t *prefix;

    if (text == NULL)
    {
        return NULL;
    }

    length = wide_length(text);
    prefix = arena_alloc(4 + (length + 1) * 2);
    if (prefix == NULL)
    {
        return NULL;
    }

    *prefix = length * 2;
    memcpy(prefix + 1, text, (length + 1) * 2);
    return (uint16_t *)(prefix + 1);
}

void SysFreeString(uint16_t *text)
{
    if (text != NULL)
    {
        arena_free((uint32_t *)text - 1);
    }
}

/* Variants: the type at 0, the value at 8; a BSTR is kept there as a 32-bit int. */
#define VT_BSTR 8
#define DISP_E_BADVARTYPE ((int32_t)0x80020008)
#define E_OUTOFMEMORY ((int32_t)0x8007000E)
#define VARIANT_TYPE(v) (*(uint16_t *)(v))
#define VARIANT_BSTR(v) (*(uint32_t *)((char *)(v) + 8))

static int plain_type(uint16_t type)
{
    return type <= VT_BSTR || type == 10 || type == 11 || type == 14 || (type >= 16 && type <= 23);
}

void VariantInit(void *variant)
{
    VARIANT_TYPE(variant) = 0;
}

int32_t VariantClear(void *variant)
{
    if (!plain_type(VARIANT_TYPE(variant)))
    {
        return DISP_E_BADVARTYPE;
    }

    if (VARIANT_TYPE(variant) == VT_BSTR)
    {
        SysFreeString((uint16_t *)(uintptr_t)VARIANT_BSTR(variant));
    }

    VARIANT_TYPE(variant) = 0;
    return 0;
}

int32_t VariantCopy(void *dest, void *src)
{
    int32_t hr;

    if (!plain_type(VARIANT_TYPE(src)))
    {
        return DISP_E_BADVARTYPE;
    }

    hr = VariantClear(dest);
    if (hr < 0)
    {
        return hr;
    }

    memcpy(dest, src, 16);
    if (VARIANT_TYPE(src) == VT_BSTR && VARIANT_BSTR(src) != 0)
    {
        uint16_t *copy = SysAllocString((uint16_t *)(uintptr_t)VARIANT_BSTR(src));
        if (copy == NULL)
        {
            VARIANT_TYPE(dest) = 0;
            return E_OUTOFMEMORY;
        }

        VARIANT_BSTR(dest) = (uint32_t)(uintptr_t)copy;
    }

    return 0;
}

/* Raises a COMException carrying hr in the Mono runtime that called in. */
void _com_issue_error(int32_t hr)
{
    void *(*get_corlib)(void) = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_get_corlib");
    void *(*exception_from_name_msg)(void *, const char *, const char *, const char *) =
        (void *(*)(void *, const char *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_exception_from_name_msg");
    void *(*object_get_class)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_get_class");
    void *(*class_get_field_from_name)(void *, const char *) =
        (void *(*)(void *, const char *))dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    void (*field_set_value)(void *, void *, void *) =
        (void (*)(void *, void *, void *))dlsym(RTLD_DEFAULT, "mono_field_set_value");
    void (*raise_exception)(void *) = (void (*)(void *))dlsym(RTLD_DEFAULT, "mono_raise_exception");
    char message[32];
    void *exception;

    if (!get_corlib || !exception_from_name_msg || !object_get_class || !class_get_field_from_name
        || !field_set_value || !raise_exception)
    {
        abort();
    }

    snprintf(message, sizeof message, "COM error 0x%08X", (unsigned)hr);
    exception = exception_from_name_msg(get_corlib(), "System.Runtime.InteropServices", "COMException", message);
    field_set_value(exception, class_get_field_from_name(object_get_class(exception), "_HResult"), &hr);
    raise_exception(exception);
}

/* A subtype GUID XXXXXXXX-0000-0010-8000-00AA00389B71 carries the FOURCC code XXXXXXXX. */
static const unsigned char fourcc_guid_tail[12] = {
    0x00, 0x00, 0x10, 0x00, 0x80, 0x00, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71
};

uint32_t GetSubtypeCode(const unsigned char *guid)
{
    uint32_t code;

    if (memcmp(guid + 4, fourcc_guid_tail, sizeof fourcc_guid_tail) != 0)
    {
        return 0;
    }

    memcpy(&code, guid, 4);
    return code;
}

unsigned char CheckSubtype(const unsigned char *guid)
{
    return GetSubtypeCode(guid) != 0;
}
