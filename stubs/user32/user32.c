/*
 * Stand-in for the one user32 function the editor uses, SetParent, for running the plug-in
 * under Mono on X11 (Linux CI and development machines).
 *
 * Mono looks for a DllImport of "user32.dll" as "libuser32.so" in the program's folder; build
 * this file there with
 *     gcc -shared -fPIC -o libuser32.so user32.c -lX11
 * (stubs/user32/user32.targets does this after every build that imports it).
 *
 * Under Mono a Windows Forms window handle is the X11 window id, so reparenting the X window
 * embeds the control in the host window. Mono's own display connection belongs to its
 * Windows Forms driver; this file opens its own connection and keeps it open.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <X11/Xlib.h>

/* Each editor calls from its own thread; the connection is shared, so calls are serialised. */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *display;

/* X errors (for example a window destroyed meanwhile) are reported, never fatal. */
static int on_x_error(Display *d, XErrorEvent *e)
{
    char text[256];
    XGetErrorText(d, e->error_code, text, sizeof text);
    fprintf(stderr, "user32 stand-in: X error: %s (request %d)\n", text, e->request_code);
    return 0;
}

static Display *get_display(void)
{
    if (display == NULL) {
        XSetErrorHandler(on_x_error);
        display = XOpenDisplay(NULL);
        if (display == NULL) {
            fprintf(stderr, "user32 stand-in: cannot open the X display\n");
        }
    }
    return display;
}

static intptr_t set_parent(Display *d, Window child, Window new_parent)
{
    Window root, old_parent = 0, *children = NULL;
    unsigned int count = 0;

    if (!XQueryTree(d, child, &root, &old_parent, &children, &count)) {
        return 0;
    }
    if (children != NULL) {
        XFree(children);
    }

    if (new_parent != 0) {
        XReparentWindow(d, child, new_parent, 0, 0);
        XMapWindow(d, child);
    } else {
        /* Detaching keeps the window's map state (the editor hides itself first), so it does
           not pop up as a top-level window. */
        XReparentWindow(d, child, root, 0, 0);
    }
    XSync(d, False);

    return old_parent == root ? 0 : (intptr_t) old_parent;
}

/*
 * HWND SetParent(HWND hWndChild, HWND hWndNewParent)
 *
 * Makes hWndChild a child of hWndNewParent at (0, 0); a zero hWndNewParent makes it a
 * top-level window again (a child of the root window). Returns the previous parent, or zero
 * when it was top-level or on failure.
 */
intptr_t SetParent(intptr_t hWndChild, intptr_t hWndNewParent)
{
    intptr_t result = 0;
    Display *d;

    pthread_mutex_lock(&lock);
    d = get_display();
    if (d != NULL && hWndChild != 0) {
        result = set_parent(d, (Window) hWndChild, (Window) hWndNewParent);
    }
    pthread_mutex_unlock(&lock);
    return result;
}
