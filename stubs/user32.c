/*
 * 替身：在 Mono（Linux）下代替 Windows 的 user32.dll，编译为 libuser32.so 放在 HXVideoPlayer.exe 旁边。
 * Mono 加载 user32.dll 时会先在程序目录中找到它；Windows 不会使用它。
 * 只导出本程序在这里会调用的函数。SendMessage 通过 Mono 的嵌入 API 调用
 * System.Windows.Forms.XplatUI.SendMessage，把消息交给本进程中该窗口自己的消息处理并返回其结果。
 */
#include <stdint.h>

#include "mono_embed.h"

static MonoMethod *send_message;

intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    void *args[4] = { &hwnd, &msg, &wparam, &lparam };
    MonoObject *exc = 0;
    MonoObject *result;

    if (!send_message) {
        MonoImage *image = mono_image_loaded("System.Windows.Forms");
        MonoClass *klass = image ? mono_class_from_name(image, "System.Windows.Forms", "XplatUI") : 0;
        send_message = klass ? mono_class_get_method_from_name(klass, "SendMessage", 4) : 0;
        if (!send_message)
            return 0;
    }
    result = mono_runtime_invoke(send_message, 0, args, &exc);
    return result && !exc ? *(intptr_t *)mono_object_unbox(result) : 0;
}

/* Mono 在句柄为 0 时绘制到 X 的根窗口，即桌面 */
intptr_t GetDesktopWindow(void)
{
    return 0;
}

/* 鼠标捕获由 Mono 自己管理，这里只报告成功 */
int ReleaseCapture(void)
{
    return 1;
}
