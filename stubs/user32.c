/*
 * 替身：在 Mono（Linux）下代替 Windows 的 user32.dll，编译为 libuser32.so 放在 HXVideoPlayer.exe 旁边。
 * Mono 加载 user32.dll 时会先在程序目录中找到它；Windows 不会使用它。
 * 只导出本程序在这里会调用的函数。SendMessage 通过 Mono 的嵌入 API 调用
 * System.Windows.Forms.XplatUI.SendMessage，把消息交给本进程中该窗口自己的消息处理并返回其结果。
 * WM_SYSCOMMAND 的 SC_SIZE、SC_MOVE 在 Windows 上由系统的移动/缩放循环处理，在 X11 上这个循环属于窗口管理器：
 * 按住左键时用 EWMH 的 _NET_WM_MOVERESIZE 请它从指针当前位置开始移动或缩放窗体的顶层窗口。
 * ReleaseCapture 释放 Mono 的显示连接（XplatUIX11.DisplayHandle）持有的指针抓取。
 */
#include <stdint.h>
#include <X11/Xlib.h>

#include "mono_embed.h"

static MonoMethod *send_message;
static Display *display;

/* Windows 的 SC_SIZE 低四位（1 左、2 右、3 上、4 左上、5 右上、6 下、7 左下、8 右下、9 移动）对应的 EWMH 方向 */
static const long directions[] = { 0, 7, 3, 1, 0, 2, 5, 6, 4, 8 };

static Display *mono_display(void)
{
    if (!display) {
        MonoImage *image = mono_image_loaded("System.Windows.Forms");
        MonoClass *klass = image ? mono_class_from_name(image, "System.Windows.Forms", "XplatUIX11") : 0;
        MonoClassField *field = klass ? mono_class_get_field_from_name(klass, "DisplayHandle") : 0;
        if (field)
            mono_field_static_get_value(mono_class_vtable(mono_domain_get(), klass), field, &display);
    }
    return display;
}

static void move_resize(intptr_t hwnd, long direction)
{
    Display *dpy = mono_display();
    Window root, parent, child, *children;
    unsigned int count, mask;
    int x, y, window_x, window_y;
    XEvent event = { 0 };

    if (!dpy || !XQueryTree(dpy, (Window)hwnd, &root, &parent, &children, &count))
        return;
    if (children)
        XFree(children);
    /* 与 Windows 的移动/缩放循环一样跟随按下的左键；左键没有按下时不开始 */
    if (!XQueryPointer(dpy, root, &root, &child, &x, &y, &window_x, &window_y, &mask) || !(mask & Button1Mask))
        return;
    event.xclient.type = ClientMessage;
    event.xclient.window = parent;
    event.xclient.message_type = XInternAtom(dpy, "_NET_WM_MOVERESIZE", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = x;
    event.xclient.data.l[1] = y;
    event.xclient.data.l[2] = direction;
    event.xclient.data.l[3] = Button1;
    event.xclient.data.l[4] = 1;
    XSendEvent(dpy, root, False, SubstructureRedirectMask | SubstructureNotifyMask, &event);
    XFlush(dpy);
}

intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    void *args[4] = { &hwnd, &msg, &wparam, &lparam };
    MonoObject *exc = 0;
    MonoObject *result;
    int command = (int)wparam & 0xFFF0, edge = (int)wparam & 0xF;

    if (!send_message) {
        MonoImage *image = mono_image_loaded("System.Windows.Forms");
        MonoClass *klass = image ? mono_class_from_name(image, "System.Windows.Forms", "XplatUI") : 0;
        send_message = klass ? mono_class_get_method_from_name(klass, "SendMessage", 4) : 0;
        if (!send_message)
            return 0;
    }
    result = mono_runtime_invoke(send_message, 0, args, &exc);
    /* WM_SYSCOMMAND：SC_SIZE（边 1 到 8，9 为移动）和 SC_MOVE 交给窗口管理器 */
    if (msg == 0x112 && ((command == 0xF000 && edge >= 1 && edge <= 9) || command == 0xF010))
        move_resize(hwnd, command == 0xF010 ? 8 : directions[edge]);
    return result && !exc ? *(intptr_t *)mono_object_unbox(result) : 0;
}

/* Mono 在句柄为 0 时绘制到 X 的根窗口，即桌面 */
intptr_t GetDesktopWindow(void)
{
    return 0;
}

/* 像 Windows 的 ReleaseCapture 一样释放鼠标捕获：Mono 在按下鼠标键时在自己的显示连接上抓取了指针 */
int ReleaseCapture(void)
{
    Display *dpy = mono_display();

    if (!dpy)
        return 0;
    XUngrabPointer(dpy, CurrentTime);
    XFlush(dpy);
    return 1;
}
