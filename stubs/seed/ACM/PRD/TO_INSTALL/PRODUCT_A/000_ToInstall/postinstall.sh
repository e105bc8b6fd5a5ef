#!/bin/sh
# PRODUCT_A post-install task (run by the installer as an EXE task): records when it ran.
date > "$(dirname "$0")/POSTINSTALL.TXT"
