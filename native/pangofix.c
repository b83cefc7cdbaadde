/* libpangofix.so: a fix-up for Debian's libgdiplus 6.1 with Pango 1.50, loaded with LD_PRELOAD.
 *
 * libgdiplus hands a private font collection's Pango font map its fontconfig set before the
 * collection's font files are added to it, and Pango keeps the font list it found then, which is
 * empty: text in a private font (ChartWin's Astrobet.ttf) is drawn as empty boxes. This remembers
 * the font map that was given a set, and tells Pango that the set has changed the first time a
 * context is made from that map, by which time the files are in. Nothing else is changed. */
#define _GNU_SOURCE
#include <dlfcn.h>

static void *pending;

void pango_fc_font_map_set_config(void *map, void *config)
{
    static void (*real)(void *, void *);
    if (!real)
        real = (void (*)(void *, void *))dlsym(RTLD_NEXT, "pango_fc_font_map_set_config");
    real(map, config);
    pending = map;
}

void *pango_font_map_create_context(void *map)
{
    static void *(*real)(void *);
    static void (*changed)(void *);
    if (!real) {
        real = (void *(*)(void *))dlsym(RTLD_NEXT, "pango_font_map_create_context");
        changed = (void (*)(void *))dlsym(RTLD_NEXT, "pango_fc_font_map_config_changed");
    }
    if (map == pending) {
        pending = 0;
        changed(map);
    }
    return real(map);
}
