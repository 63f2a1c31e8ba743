#!/usr/bin/python3
"""Closes the top-level X window titled TITLE, as a window manager's close button does
(WM_DELETE_WINDOW), waiting up to SECONDS for it to appear. Usage: xclose.py TITLE [SECONDS]"""
import sys
import time
from Xlib import X, display, protocol

d = display.Display()
root = d.screen().root
NAME, UTF8 = d.intern_atom('_NET_WM_NAME'), d.intern_atom('UTF8_STRING')
PROTOCOLS, DELETE = d.intern_atom('WM_PROTOCOLS'), d.intern_atom('WM_DELETE_WINDOW')


def title(w):
    prop = w.get_full_property(NAME, UTF8)
    if prop:
        return prop.value.decode('utf-8', 'replace')
    name = w.get_wm_name()
    return name.decode('utf-8', 'replace') if isinstance(name, bytes) else name


def find(wanted):
    for w in root.query_tree().children:
        try:
            if w.get_attributes().map_state == X.IsViewable and title(w) == wanted:
                return w
        except Exception:
            pass
    return None


wanted, deadline = sys.argv[1], time.time() + float(sys.argv[2] if len(sys.argv) > 2 else 30)
while time.time() < deadline:
    w = find(wanted)
    if w is not None:
        w.send_event(protocol.event.ClientMessage(window=w, client_type=PROTOCOLS, data=(32, [DELETE, X.CurrentTime, 0, 0, 0])))
        d.flush()
        print('closed')
        sys.exit(0)
    time.sleep(0.3)
print('not found')
sys.exit(1)
